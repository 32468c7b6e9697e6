#!/usr/bin/env python3
# Stand-in for the OPC UA .NET stack (not the real library): generates src/Generated/*.cs from types.txt.
import os, re
here = os.path.dirname(os.path.abspath(__file__))
out = os.path.join(here, '..', 'src', 'Generated')
os.makedirs(out, exist_ok=True)
BUILTIN = {'bool':'Boolean','sbyte':'SByte','byte':'Byte','short':'Int16','ushort':'UInt16','int':'Int32','uint':'UInt32',
 'long':'Int64','ulong':'UInt64','float':'Float','double':'Double','string':'String','DateTime':'DateTime','Uuid':'Guid',
 'byte[]':'ByteString','XmlElement':'XmlElement','NodeId':'NodeId','ExpandedNodeId':'ExpandedNodeId','StatusCode':'StatusCode',
 'DiagnosticInfo':'DiagnosticInfo','QualifiedName':'QualifiedName','LocalizedText':'LocalizedText','Variant':'Variant',
 'DataValue':'DataValue','ExtensionObject':'ExtensionObject'}
BUILTIN_COLL = {'BooleanCollection':'bool','SByteCollection':'sbyte','ByteCollection':'byte','Int16Collection':'short',
 'UInt16Collection':'ushort','Int32Collection':'int','UInt32Collection':'uint','Int64Collection':'long','UInt64Collection':'ulong',
 'FloatCollection':'float','DoubleCollection':'double','StringCollection':'string','DateTimeCollection':'DateTime',
 'UuidCollection':'Uuid','ByteStringCollection':'byte[]','XmlElementCollection':'XmlElement','NodeIdCollection':'NodeId',
 'ExpandedNodeIdCollection':'ExpandedNodeId','StatusCodeCollection':'StatusCode','DiagnosticInfoCollection':'DiagnosticInfo',
 'QualifiedNameCollection':'QualifiedName','LocalizedTextCollection':'LocalizedText','VariantCollection':'Variant',
 'DataValueCollection':'DataValue','ExtensionObjectCollection':'ExtensionObject'}
ARRAYNAME = {'BooleanCollection':'Boolean','SByteCollection':'SByte','ByteCollection':'Byte','Int16Collection':'Int16',
 'UInt16Collection':'UInt16','Int32Collection':'Int32','UInt32Collection':'UInt32','Int64Collection':'Int64','UInt64Collection':'UInt64',
 'FloatCollection':'Float','DoubleCollection':'Double','StringCollection':'String','DateTimeCollection':'DateTime','UuidCollection':'Guid',
 'ByteStringCollection':'ByteString','XmlElementCollection':'XmlElement','NodeIdCollection':'NodeId','ExpandedNodeIdCollection':'ExpandedNodeId',
 'StatusCodeCollection':'StatusCode','DiagnosticInfoCollection':'DiagnosticInfo','QualifiedNameCollection':'QualifiedName',
 'LocalizedTextCollection':'LocalizedText','VariantCollection':'Variant','DataValueCollection':'DataValue','ExtensionObjectCollection':'ExtensionObject'}
types = []
cur = None
for line in open(os.path.join(here, 'types.txt')):
    if not line.strip() or line.startswith('#'): continue
    if line.startswith('type '):
        m = re.match(r'type (\w+)(?: : (\w+))?(?: id=(\d+)/(\d+))?(?: ns=([\w.]+))?', line.strip())
        cur = dict(name=m.group(1), base=m.group(2), id=m.group(3), enc=m.group(4), ns=m.group(5) or 'Opc.Ua', fields=[])
        types.append(cur)
    else:
        t, n = line.split()
        cur['fields'].append((t, n))
names = {t['name'] for t in types}
# collections of generated structures
struct_colls = {}
for t in types:
    for ft, fn in t['fields']:
        if ft.endswith('Collection') and ft not in BUILTIN_COLL:
            struct_colls[ft] = ft[:-len('Collection')]
for extra in ['ApplicationDescription', 'BrowseDescription', 'BrowsePath', 'BrowsePathResult', 'BrowseResult', 'CallMethodRequest',
              'CallMethodResult', 'WriteValue', 'MonitoredItemCreateRequest', 'MonitoredItemCreateResult', 'MonitoredItemModifyRequest',
              'MonitoredItemModifyResult', 'ServerOnNetwork', 'RolePermissionType', 'Argument', 'EnumValueType', 'ReadValueId',
              'UserTokenPolicy', 'EndpointDescription', 'DataSetReaderDataType', 'PublishedVariableDataType', 'SignedSoftwareCertificate', 'SubscriptionAcknowledgement', 'BrowsePathTarget', 'ReferenceDescription', 'ContentFilterElement']:
    struct_colls[extra + 'Collection'] = extra

def default(ft):
    if ft in BUILTIN_COLL or ft in struct_colls: return 'new %s()' % ft
    if ft in ('NodeId',): return 'global::Opc.Ua.NodeId.Null'
    if ft == 'ExpandedNodeId': return 'global::Opc.Ua.ExpandedNodeId.Null'
    if ft == 'QualifiedName': return 'global::Opc.Ua.QualifiedName.Null'
    if ft == 'LocalizedText': return 'global::Opc.Ua.LocalizedText.Null'
    if ft == 'ExtensionObject': return 'new global::Opc.Ua.ExtensionObject()'
    if ft == 'DateTime': return 'global::System.DateTime.MinValue'
    if ft == 'Uuid': return 'global::Opc.Ua.Uuid.Empty'
    if ft in names: return 'new %s()' % ft
    return None

def ctype(ft):
    return ft[5:] if ft.startswith('enum:') else ft

def write(ft, fn):
    if ft.startswith('enum:'): return 'encoder.WriteEnumerated("%s", %s);' % (fn, fn)
    if ft in BUILTIN: return 'encoder.Write%s("%s", %s);' % (BUILTIN[ft], fn, fn)
    if ft in BUILTIN_COLL: return 'encoder.Write%sArray("%s", %s);' % (ARRAYNAME[ft], fn, fn)
    if ft in struct_colls: return 'encoder.WriteEncodeableArray("%s", %s?.ToArray(), typeof(%s));' % (fn, fn, struct_colls[ft])
    if ft in names: return 'encoder.WriteEncodeable("%s", %s, typeof(%s));' % (fn, fn, ft)
    raise Exception(ft)

def read(ft, fn):
    if ft.startswith('enum:'): return '%s = (%s)decoder.ReadEnumerated("%s", typeof(%s));' % (fn, ft[5:], fn, ft[5:])
    if ft in BUILTIN: return '%s = decoder.Read%s("%s");' % (fn, BUILTIN[ft], fn)
    if ft in BUILTIN_COLL: return '%s = decoder.Read%sArray("%s");' % (fn, ARRAYNAME[ft], fn)
    if ft in struct_colls:
        e = struct_colls[ft]
        return '%s = new %s((%s[])decoder.ReadEncodeableArray("%s", typeof(%s)) ?? Array.Empty<%s>());' % (fn, ft, e, fn, e, e)
    if ft in names: return '%s = (%s)decoder.ReadEncodeable("%s", typeof(%s));' % (fn, ft, fn, ft)
    raise Exception(ft)

L = []
L.append('// Stand-in for the OPC UA .NET stack (not the real library): structured data types generated by gen/gen.py from gen/types.txt.')
L.append('// Each type encodes and decodes its fields in the order of types.txt through IEncoder/IDecoder.')
L.append('using System;\nusing System.Collections.Generic;\nusing System.Runtime.Serialization;\nusing System.Xml;\n')
byns = {}
for t in types: byns.setdefault(t['ns'], []).append(t)
for ns, ts in byns.items():
    L.append('namespace %s\n{' % ns)
    if ns != 'Opc.Ua': L.append('using Opc.Ua;')
    for t in ts:
        n = t['name']; b = t['base']
        hdr = 'public partial class %s : %s' % (n, b if b else 'IEncodeable, ICloneable')
        # DataContract like the real generated code, so the types read from configuration files.
        L.append('[DataContract(Namespace = global::Opc.Ua.Namespaces.OpcUaXsd)]')
        L.append(hdr + '\n{')
        L.append('    public %s() { Initialize(); }' % n)
        L.append('    [OnDeserializing] private void OnDeserializing(StreamingContext context) { Initialize(); }')
        L.append('    private void Initialize()\n    {')
        for ft, fn in t['fields']:
            d = default(ft)
            # A new PubSub object (configuration, connection, group, reader, writer) starts enabled: the
            # callers build configuration and connection data without setting Enabled and then start what it flags.
            if ft == 'bool' and fn == 'Enabled': d = 'true'
            # A new DataSetMetaDataType is "empty" (no metadata) to its callers only with a null Description.
            if n == 'DataSetMetaDataType' and fn == 'Description': d = None
            if d: L.append('        %s = %s;' % (fn, d))
        L.append('    }')
        for i, (ft, fn) in enumerate(t['fields']):
            L.append('    [DataMember(Name = "%s", IsRequired = false, Order = %d)]' % (fn, i + 1))
            L.append('    public %s %s { get; set; }' % (ctype(ft), fn))
        mod = 'override' if b else 'virtual'
        tid = 'new ExpandedNodeId(%s)' % t['id']
        L.append('    public %s ExpandedNodeId TypeId => %s;' % (mod, tid))
        L.append('    public %s ExpandedNodeId BinaryEncodingId => new ExpandedNodeId(%s);' % (mod, t['enc']))
        L.append('    public %s ExpandedNodeId XmlEncodingId => new ExpandedNodeId(%s);' % (mod, t['enc']))
        L.append('    public %s ExpandedNodeId JsonEncodingId => new ExpandedNodeId(%s);' % (mod, t['enc']))
        L.append('    public %s void Encode(IEncoder encoder)\n    {' % mod)
        if b: L.append('        base.Encode(encoder);')
        for ft, fn in t['fields']: L.append('        ' + write(ft, fn))
        L.append('    }')
        L.append('    public %s void Decode(IDecoder decoder)\n    {' % mod)
        if b: L.append('        base.Decode(decoder);')
        for ft, fn in t['fields']: L.append('        ' + read(ft, fn))
        L.append('    }')
        L.append('    public %s bool IsEqual(IEncodeable encodeable)\n    {' % mod)
        L.append('        if (ReferenceEquals(this, encodeable)) return true;')
        L.append('        if (!(encodeable is %s value)) return false;' % n)
        if b: L.append('        if (!base.IsEqual(encodeable)) return false;')
        for ft, fn in t['fields']: L.append('        if (!Utils.IsEqual(%s, value.%s)) return false;' % (fn, fn))
        L.append('        return true;\n    }')
        L.append('    public %s object Clone()\n    {' % mod)
        L.append('        var clone = (%s)%s;' % (n, 'base.Clone()' if b else 'base.MemberwiseClone()'))
        for ft, fn in t['fields']:
            if ft.startswith('enum:') or ft in ('bool','sbyte','byte','short','ushort','int','uint','long','ulong','float','double','string','DateTime','Uuid','StatusCode'):
                continue
            L.append('        clone.%s = (%s)Utils.Clone(%s);' % (fn, ctype(ft), fn))
        L.append('        return clone;\n    }')
        if not b: L.append('    public new object MemberwiseClone() => base.MemberwiseClone();')
        L.append('}\n')
    L.append('}\n')
open(os.path.join(out, 'DataTypes.g.cs'), 'w').write('\n'.join(L))

# collections
C = ['// Stand-in for the OPC UA .NET stack (not the real library): list types generated by gen/gen.py.',
     'using System;\nusing System.Collections.Generic;\nusing System.Runtime.Serialization;\nusing System.Xml;\n', 'namespace Opc.Ua\n{']
CONFIG_ITEMS = {'CertificateIdentifier', 'ServerSecurityPolicy'}
allc = dict(BUILTIN_COLL); allc.update(struct_colls)
for extra in ['CertificateIdentifier', 'ConfiguredEndpoint', 'ServerSecurityPolicy', 'DataSetWriterDataType', 'EnumField',
              'ReaderGroupDataType', 'WriterGroupDataType', 'PubSubConnectionDataType', 'PublishedDataSetDataType', 'MonitoredItemNotification', 'EventFieldList']:
    allc[extra + 'Collection'] = extra
for cn, et in sorted(allc.items()):
    if cn == 'ConfiguredEndpointCollection': continue
    item = ARRAYNAME.get(cn, et)
    ns = 'ConfigurationNamespaces.OpcUaConfig' if et in CONFIG_ITEMS else 'global::Opc.Ua.Namespaces.OpcUaXsd'
    C.append('[CollectionDataContract(Name = "ListOf%s", Namespace = %s, ItemName = "%s")]' % (item, ns, item))
    C.append('public partial class %s : List<%s>, ICloneable' % (cn, et))
    C.append('{')
    C.append('    public %s() { }' % cn)
    C.append('    public %s(int capacity) : base(capacity) { }' % cn)
    C.append('    public %s(IEnumerable<%s> collection) : base(collection ?? Array.Empty<%s>()) { }' % (cn, et, et))
    C.append('    public static implicit operator %s(%s[] values) => values == null ? new %s() : new %s(values);' % (cn, et, cn, cn))
    C.append('    public static %s ToArray(%s values) => values?.ToArray();' % (et + '[]', cn) if False else '')
    C.append('    public virtual object Clone() { var clone = new %s(Count); foreach (var item in this) clone.Add((%s)Utils.Clone(item)); return clone; }' % (cn, et))
    C.append('    public new object MemberwiseClone() => base.MemberwiseClone();')
    C.append('}\n')
C.append('}')
open(os.path.join(out, 'Collections.g.cs'), 'w').write('\n'.join(C))

# type table for the factory
T = ['// Stand-in for the OPC UA .NET stack (not the real library): the generated types known to EncodeableFactory.',
     'namespace Opc.Ua\n{', 'internal static class GeneratedTypes\n{', '    internal static readonly System.Type[] All =\n    {']
for t in types:
    T.append('        typeof(%s.%s),' % (t['ns'], t['name']))
T.append('    };\n}\n}')
open(os.path.join(out, 'GeneratedTypes.g.cs'), 'w').write('\n'.join(T))
print(len(types), 'types', len(allc), 'collections')
