/*
 * Lists OPC COM servers registered on the local or a remote machine for a given specification and
 * returns them as ServerElement entries. The main GetAvailableServers creates the
 * server-enumerator COM object on the host and asks it for the classes that implement the
 * specification's category. ReadClasses reads those CLSIDs in batches. For each CLSID, CreateUrl
 * builds a URL, the vendor is read from the registry when the host is local, and
 * AddServerCategories marks the category. A server whose details fail is skipped, and the server
 * list object is released in a finally block.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Net;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Microsoft.Win32;
using Opc;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Networking.ValueDomains;
using BriviNex.BaseLib.Runtime.InteropServices;
using BriviNex.BaseLib.Win32.Extensions;
using OpcRcw.Comn;
using URL=Opc.URL;

namespace BriviNex.EasyOpc.Implementation.NetApi
{
    internal static class NetApiOpcComServerEnumerator
    {
        /// <summary>
        /// The server enumerator's Class ID
        /// </summary>
        private static readonly Guid Clsid = new Guid("13486D51-4821-11D2-A494-3CB306C10000");

        /// <summary>
        /// Returns a collection of server elements corresponding to
        /// available servers in the local machine and
        /// with category implemented in the designated specification.
        /// </summary>
        /// <param name="specification">The specification of the servers to find.</param>
        [NotNull]
        [ItemNotNull]
        public static ServerElementCollection GetAvailableServers(
            Specification specification)
        {
            // The local-machine overload passes a null host and null connect data, so default
            // credentials and COM parameters apply.
            return GetAvailableServers(specification, null, null);
        }

        /// <summary>
        /// Returns a collection of server elements corresponding to
        /// available servers in the designated machine and
        /// with category implemented in the designated specification.
        /// </summary>
        /// <param name="specification">The specification of the servers to find.</param>
        /// <param name="host">The name of the machine the servers are located on.</param>
        /// <param name="connectData">Connect data.</param>
        [NotNull]
        [ItemNotNull]
        public static ServerElementCollection GetAvailableServers(
            Specification specification, [CanBeNull] [ValueDomain(typeof (DnsComputerNameValueDomain))] string host,
            [CanBeNull] Opc.ConnectData connectData)
        {
            // Credentials
            NetworkCredential credential = connectData?.GetCredential(null, null);

            // Credentials and COM instantiation and security parameters come from connectData when
            // it is given; otherwise the defaults are used.
            IOPCServerList2 opcServerList2 = (IOPCServerList2) OpcCom.Interop.CreateInstance(Clsid, host, credential,
                connectData?.ServerEnumeratorComInstantiationParameters ?? ComInstantiationParameters.Default,
                    connectData?.ComSecurityParameters ?? ComSecurityParameters.Default);
            try
            {
                // Create the list
                ServerElementCollection servers = new ServerElementCollection();

                // If the server list could not be created, return an empty collection
                if (opcServerList2 == null)
                    return servers;

                // Process the response
                Guid clsidOpcServerCategory = new Guid(specification.ID);
                // Asks for classes that implement one category, the specification's ID, and that
                // require none.
                opcServerList2.EnumClassesOfCategories(1, new Guid[] {clsidOpcServerCategory}, 0, null,
                    out IOPCEnumGUID enumGUID);

                if (enumGUID != null)
                {
                    // Retrieve the CLSIDs
                    Guid[] clsids = ReadClasses(enumGUID);
                    // Released as soon as the CLSIDs are read, and set to null so it is not used
                    // again.
                    OpcCom.Interop.ReleaseServer(enumGUID);
                    enumGUID = null;

                    // Audit each class
                    foreach (Guid clsid in clsids)
                        try
                        {
                            // An exception for one CLSID skips only that server; the others are
                            // still listed.
                            URL url = CreateUrl(opcServerList2, host, specification, clsid, out string progId,
                                    out string description, out string verIndProgId);
                            // The vendor is read only when host is null or empty, since ReadVendor
                            // looks in this machine's registry.
                            string vendor = string.IsNullOrEmpty(host) ? ReadVendor(verIndProgId) : null;
                            // Null strings become empty, so ServerElement gets no nulls; a null
                            // host becomes "".
                            ServerElement descriptor = new ServerElement(host ?? "", clsid, progId ?? "",
                                verIndProgId ?? "", description ?? "", vendor ?? "", new ServerCategories(),
                                url.Scheme);
                            // Only the DA 1.0, 2.0 and 3.0 specifications set a flag; for other
                            // specifications the categories stay empty.
                            AddServerCategories(descriptor.ServerCategories, specification);
                            if (descriptor != null)
                                servers.Add(descriptor);
                        }
                        catch (Exception)
                        {
                        }
                }

                return servers;
            }
            finally
            {
                OpcCom.Interop.ReleaseServer(opcServerList2);
            }
        }

        public static void AddServerCategories([NotNull] ServerCategories category, Specification specification)
        {
            if (specification == Specification.COM_DA_30)
                category.OpcDataAccess30 = true;
            else if (specification == Specification.COM_DA_20)
                category.OpcDataAccess20 = true;
            else if (specification == Specification.COM_DA_10)
                category.OpcDataAccess10 = true;
        }

        /// <summary>
        /// Creates URL based on given data.
        /// </summary>
        [NotNull]
        private static URL CreateUrl([NotNull] IOPCServerList2 server, 
            [CanBeNull] [ValueDomain(typeof(DnsComputerNameValueDomain))] string host,
            Specification specification, Guid clsid, [CanBeNull] out string progId, [CanBeNull] out string description,
            [CanBeNull] out string verIndProgId)
        {
            // Port 0 and a null Path to start; Path is filled in below, and Scheme stays unset for
            // a specification not in the chain.
            URL url = new URL() {HostName = host, Port = 0, Path = null};

            // All three DA versions map to "opcda" and both batch versions map to "opcbatch", so
            // the scheme does not tell the versions apart.
            if (specification == Specification.COM_DA_30)
            {
                url.Scheme = "opcda";
            }
            else if (specification == Specification.COM_DA_20)
            {
                url.Scheme = "opcda";
            }
            else if (specification == Specification.COM_DA_10)
            {
                url.Scheme = "opcda";
            }
            else if (specification == Specification.COM_DX_10)
            {
                url.Scheme = "opcdx";
            }
            else if (specification == Specification.COM_AE_10)
            {
                url.Scheme = "opcae";
            }
            else if (specification == Specification.COM_HDA_10)
            {
                url.Scheme = "opchda";
            }
            else if (specification == Specification.COM_BATCH_10)
            {
                url.Scheme = "opcbatch";
            }
            else if (specification == Specification.COM_BATCH_20)
            {
                url.Scheme = "opcbatch";
            }

            // The outputs are set before the call so they hold null even if GetClassDetails
            // throws.
            progId = null;
            description = null;
            verIndProgId = null;
            try
            {
                server.GetClassDetails(ref clsid, out progId, out description, out verIndProgId);
                // Path prefers the version-independent ProgID, then the ProgID, each followed by
                // the CLSID in braces; for example "A.B" gives "A.B/{clsid}".
                if (verIndProgId != null)
                    url.Path = string.Format(CultureInfo.InvariantCulture, "{0}/{1}", verIndProgId,
                        "{" + clsid + "}");
                else if (progId != null)
                    url.Path = string.Format(CultureInfo.InvariantCulture, "{0}/{1}", progId,
                        "{" + clsid + "}");
            }
            catch (Exception)
            {
            }
            finally
            {
                // If neither ID was available or the lookup failed, Path is only the CLSID in
                // braces.
                url.Path ??= string.Format(CultureInfo.InvariantCulture, "{0}", "{" + clsid + "}");
            }

            return url;
        }

        [NotNull]
        private static Guid[] ReadClasses([NotNull] IOPCEnumGUID enumerator)
        {
            ArrayList arrayList = new ArrayList();
            // Ten GUIDs are requested per Next call, into one buffer of 10 × 16 = 160 bytes that
            // is reused for every batch.
            int elementsRequested = 10;

            IntPtr memoryPointer = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof (Guid))*elementsRequested);
            try
            {
                int elementsReturned;
                do
                {
                    // Read in the next bach
                    try
                    {
                        // elementsReturned is how many GUIDs Next wrote into the buffer; the loop
                        // ends when it is 0.
                        enumerator.Next(elementsRequested, memoryPointer, out elementsReturned);

                        // Transfer the data to the array
                        IntPtr position = memoryPointer;

                        for (int index = 0; index < elementsReturned; index++)
                        {
                            // Retrieve the object from the pointer
                            object convertedObject =
                                Marshal.PtrToStructure(position, typeof (Guid));

                            // Typecast and save
                            if (convertedObject is Guid)
                            {
                                Guid currentClsid = (Guid) convertedObject;
                                arrayList.Add(currentClsid);
                            }

                            // Advance the pointer
                            position = (IntPtr) (position.ToInt64() +
                                                 Marshal.SizeOf(typeof (Guid)));
                        }
                    }
                    catch
                    {
                        // An exception from Next or from marshalling ends the reading, and the
                        // CLSIDs gathered so far are still returned.
                        break;
                    }
                } while (elementsReturned > 0);

                return (Guid[]) arrayList.ToArray(typeof (Guid));
            }
            finally
            {
                // The buffer is freed whether reading ends normally or not.
                Marshal.FreeCoTaskMem(memoryPointer);
            }
        }

        /// <summary>
        /// Reads the vendor name from the OPC subkey in the registry.
        /// </summary>
        [CanBeNull]
        private static string ReadVendor([CanBeNull] string verIndProgId)
        {
            if (string.IsNullOrEmpty(verIndProgId))
                return null;

            string value = null;
            try
            {
                // Opens the 32-bit view of HKEY_CLASSES_ROOT and looks for the OPC\Vendor subkey
                // under the version-independent ProgID.
                using (RegistryKey baseKey = RegistryKey.OpenBaseKey(RegistryHive.ClassesRoot, RegistryView.Registry32)
                )
                {
                    using (RegistryKey subkey = baseKey.OpenSubKey(verIndProgId + "\\OPC\\Vendor"))
                    {
                        // A missing subkey leaves the result null.
                        if (subkey != null)
                            value = subkey.GetValueAsString(null, null);
                    }
                }
            }
            catch
            {
            }

            // Any registry error also yields null.
            return value;
        }
    }
}
