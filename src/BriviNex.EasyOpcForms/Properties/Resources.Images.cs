//------------------------------------------------------------------------------
// The images that callers read from BriviNex.EasyOpc.Properties.Resources beyond those of the designer-made part.
// The texts are in the .resx beside it; the tables hold no images, so the image properties return blank
// placeholders.
//------------------------------------------------------------------------------

namespace BriviNex.EasyOpc.Properties {
    using System;

    internal partial class Resources {

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Certificate_16x {
            get {
                object obj = ResourceManager.GetObject("Certificate_16x", resourceCulture);
                return global::BriviNex.EasyOpc.Forms.Internal.ResourcePlaceholders.Bitmap("Certificate_16x", obj);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon DataSetFolder {
            get {
                object obj = ResourceManager.GetObject("DataSetFolder", resourceCulture);
                return global::BriviNex.EasyOpc.Forms.Internal.ResourcePlaceholders.Icon("DataSetFolder", obj);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Delete {
            get {
                object obj = ResourceManager.GetObject("Delete", resourceCulture);
                return global::BriviNex.EasyOpc.Forms.Internal.ResourcePlaceholders.Bitmap("Delete", obj);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Delete1 {
            get {
                object obj = ResourceManager.GetObject("Delete1", resourceCulture);
                return global::BriviNex.EasyOpc.Forms.Internal.ResourcePlaceholders.Bitmap("Delete1", obj);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Home {
            get {
                object obj = ResourceManager.GetObject("Home", resourceCulture);
                return global::BriviNex.EasyOpc.Forms.Internal.ResourcePlaceholders.Bitmap("Home", obj);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap information_balloon {
            get {
                object obj = ResourceManager.GetObject("information_balloon", resourceCulture);
                return global::BriviNex.EasyOpc.Forms.Internal.ResourcePlaceholders.Bitmap("information_balloon", obj);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Lock {
            get {
                object obj = ResourceManager.GetObject("Lock", resourceCulture);
                return global::BriviNex.EasyOpc.Forms.Internal.ResourcePlaceholders.Bitmap("Lock", obj);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon noun_dataset_2985133_1ABEBE {
            get {
                object obj = ResourceManager.GetObject("noun_dataset_2985133_1ABEBE", resourceCulture);
                return global::BriviNex.EasyOpc.Forms.Internal.ResourcePlaceholders.Icon("noun_dataset_2985133_1ABEBE", obj);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon noun_metadata_38248_1ABEBE {
            get {
                object obj = ResourceManager.GetObject("noun_metadata_38248_1ABEBE", resourceCulture);
                return global::BriviNex.EasyOpc.Forms.Internal.ResourcePlaceholders.Icon("noun_metadata_38248_1ABEBE", obj);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Ok {
            get {
                object obj = ResourceManager.GetObject("Ok", resourceCulture);
                return global::BriviNex.EasyOpc.Forms.Internal.ResourcePlaceholders.Bitmap("Ok", obj);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Question {
            get {
                object obj = ResourceManager.GetObject("Question", resourceCulture);
                return global::BriviNex.EasyOpc.Forms.Internal.ResourcePlaceholders.Bitmap("Question", obj);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap refreshView {
            get {
                object obj = ResourceManager.GetObject("refreshView", resourceCulture);
                return global::BriviNex.EasyOpc.Forms.Internal.ResourcePlaceholders.Bitmap("refreshView", obj);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap slash {
            get {
                object obj = ResourceManager.GetObject("slash", resourceCulture);
                return global::BriviNex.EasyOpc.Forms.Internal.ResourcePlaceholders.Bitmap("slash", obj);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap tick {
            get {
                object obj = ResourceManager.GetObject("tick", resourceCulture);
                return global::BriviNex.EasyOpc.Forms.Internal.ResourcePlaceholders.Bitmap("tick", obj);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap tick_circle {
            get {
                object obj = ResourceManager.GetObject("tick_circle", resourceCulture);
                return global::BriviNex.EasyOpc.Forms.Internal.ResourcePlaceholders.Bitmap("tick_circle", obj);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ua_lock {
            get {
                object obj = ResourceManager.GetObject("ua_lock", resourceCulture);
                return global::BriviNex.EasyOpc.Forms.Internal.ResourcePlaceholders.Bitmap("ua_lock", obj);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon UADataSetWriter {
            get {
                object obj = ResourceManager.GetObject("UADataSetWriter", resourceCulture);
                return global::BriviNex.EasyOpc.Forms.Internal.ResourcePlaceholders.Icon("UADataSetWriter", obj);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon UAFieldMetaData {
            get {
                object obj = ResourceManager.GetObject("UAFieldMetaData", resourceCulture);
                return global::BriviNex.EasyOpc.Forms.Internal.ResourcePlaceholders.Icon("UAFieldMetaData", obj);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon UAFieldMetaData_Promoted {
            get {
                object obj = ResourceManager.GetObject("UAFieldMetaData_Promoted", resourceCulture);
                return global::BriviNex.EasyOpc.Forms.Internal.ResourcePlaceholders.Icon("UAFieldMetaData_Promoted", obj);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon UAPubSubConnection {
            get {
                object obj = ResourceManager.GetObject("UAPubSubConnection", resourceCulture);
                return global::BriviNex.EasyOpc.Forms.Internal.ResourcePlaceholders.Icon("UAPubSubConnection", obj);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon UAPubSubResourceConfiguration {
            get {
                object obj = ResourceManager.GetObject("UAPubSubResourceConfiguration", resourceCulture);
                return global::BriviNex.EasyOpc.Forms.Internal.ResourcePlaceholders.Icon("UAPubSubResourceConfiguration", obj);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon UAPubSubResourceConfiguration_File {
            get {
                object obj = ResourceManager.GetObject("UAPubSubResourceConfiguration_File", resourceCulture);
                return global::BriviNex.EasyOpc.Forms.Internal.ResourcePlaceholders.Icon("UAPubSubResourceConfiguration_File", obj);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon Users {
            get {
                object obj = ResourceManager.GetObject("Users", resourceCulture);
                return global::BriviNex.EasyOpc.Forms.Internal.ResourcePlaceholders.Icon("Users", obj);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Warning {
            get {
                object obj = ResourceManager.GetObject("Warning", resourceCulture);
                return global::BriviNex.EasyOpc.Forms.Internal.ResourcePlaceholders.Bitmap("Warning", obj);
            }
        }
    }
}
