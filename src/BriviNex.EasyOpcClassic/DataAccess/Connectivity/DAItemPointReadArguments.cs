using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

using JetBrains.Annotations;

using System.Diagnostics;

using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;

using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Transfer;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;

using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.DataAccess.Connectivity
{
	[Serializable]
	[CLSCompliant(true)]
	[ComVisible(false)]
	[Instances("BriviNex.EasyOpcFactory.DataAccess.Connectivity.DAItemPointReadArgumentsInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[KnownType(typeof(StatusInfo))]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Description("Arguments used when reading OPC-DA item points.")]
	[DisplayName("OPC-DA Item Point Read Arguments")]
	public sealed partial class DAItemPointReadArguments : DAItemPointArguments
	{
		/// <summary>Initializes a new instance of the <see cref="DAItemPointReadArguments"/> class.</summary>
		public DAItemPointReadArguments()
		{
		}

		/// <summary>Initializes a new instance of the <see cref="DAItemPointReadArguments"/> class.</summary>
		/// <param name="itemPointReadArguments">The object to copy from.</param>
		public DAItemPointReadArguments([NotNull] DAItemPointReadArguments itemPointReadArguments)
			: base(Always.PassThroughNonNull(itemPointReadArguments, nameof(itemPointReadArguments)))
		{
			// The base copy constructor does not know StatusInfo, so it is copied here; a new
			// field added to this class must be copied here too, or Clone will lose it.
			StatusInfo = itemPointReadArguments.StatusInfo;
		}

		/// <summary>Initializes a new instance of the <see cref="DAItemPointReadArguments"/> class.</summary>
		/// <param name="info">The <see cref="SerializationInfo"/> that holds the serialized object data.</param>
		/// <param name="context">The <see cref="StreamingContext"/> that contains contextual information
		///  about the source or destination.</param>
		private DAItemPointReadArguments([NotNull] SerializationInfo info, StreamingContext context)
			: base(Check.PassThroughNonNull(info, nameof(info)), context)
		{
			// Reads the "StatusInfo" key that GetObjectData writes; the two names must stay the
			// same or binary data saved earlier will not load.
			StatusInfo = info.GetObject<StatusInfo>("StatusInfo");
		}

		/// <summary>
		/// Implements the == (equality) operator.
		/// </summary>
		/// <param name="left">The first object to compare.</param>
		/// <param name="right">The second object to compare.</param>
		/// <returns>
		/// <strong>true</strong> if the two object are equal, otherwise <strong>false</strong>.
		/// </returns>
		public static bool operator ==([CanBeNull] DAItemPointReadArguments left,
			[CanBeNull] DAItemPointReadArguments right)
		{
			// Goes through the static object.Equals, which handles null on either side, so two
			// null references compare equal and one null compares unequal.
			return Equals(left, right);
		}

		/// <summary>
		/// Implements the != (not equal) operator.
		/// </summary>
		/// <param name="left">The first object to compare.</param>
		/// <param name="right">The second object to compare.</param>
		/// <returns>
		/// <strong>true</strong> if the two object are not equal, otherwise <strong>false</strong>.
		/// </returns>
		public static bool operator !=([CanBeNull] DAItemPointReadArguments left,
			[CanBeNull] DAItemPointReadArguments right)
		{
			// Kept as the exact negation of ==, so the two operators never both return true.
			return !Equals(left, right);
		}

		/// <summary>
		/// <para lang="en">Gets or sets the quality.</para>
		/// <para lang="cs">Získá nebo nastaví kvalitu.</para>
		/// <para lang="de">OPC-Datenqualität.</para>
		/// <para lang="es">Calidad.</para>
		/// <para lang="fr">Qualité OPC.</para>
		/// <para lang="it">Qualità.</para>
		/// <para lang="ja">OPC データの品質。</para>
		/// <para lang="ko">OPC 자료의 품질.</para>
		/// <para lang="pl">Jakość.</para>
		/// <para lang="pt-br">Qualidade.</para>
		/// <para lang="ru">Качество.</para>
		/// <para lang="zh-cn">质量。</para>
		/// </summary>
		[ArgumentDirections(ArgumentDirections.InputOutput)]
		[Category("Input/Output")]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[Description("Gets or sets the quality.")]
		[Display(AutoGenerateField = true, Order = 2903, ShortName = "Quality")]
		[DisplayName("Quality")]
		[NotNull]
		[PropertyBehavior(true)]
		[RefreshProperties(RefreshProperties.All)]
		[ValidValues("BriviNex.EasyOpcFactory.DataAccess.DAQualityInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[ColumnDisplay(MinimumWidth = -224)]
		public new DAQuality Quality
		{
			get
			{
				return base.Quality;
			}

			set
			{
				// Quality is marked NotNull and null throws ArgumentNullException, so callers can
				// always read Quality without a null check.
				Always.RequiresNotNull(value, nameof(value));

				base.Quality = value;
			}
		}

		/// <summary>
		/// <para lang="en">Status information.</para>
		/// </summary>
		[ArgumentDirections(ArgumentDirections.Output)]
		[Category("Result")]
		[DataMember]
		[DefaultValue(StatusInfo.Unknown)]
		[Description("Status information.")]
		[Display(AutoGenerateField = false, Order = 2905, ShortName = "Status Info")]
		[DisplayName("Status Info")]
		[PropertyBehavior(true)]
		[ValidValues(typeof(StatusInfo))]
		public StatusInfo StatusInfo { get; set; }

		/// <summary>
		/// <para lang="en">Gets or sets the timestamp. In UTC.</para>
		/// <para lang="cs">Získá nebo nastaví čas. Je v UTC.</para>
		/// <para lang="de">Zeitpunkt der Erstellung der Daten in der OPC-Quelle. In UTC.</para>
		/// <para lang="es">Tiempo. En UTC.</para>
		/// <para lang="fr">Estampille. À UTC.</para>
		/// <para lang="it">Marca temporale. In UTC.</para>
		/// <para lang="ja">データのタイムスタンプ。 UTC。</para>
		/// <para lang="ko">자료의 타임스탬프. UTC.</para>
		/// <para lang="pl">Znacznik czasu. W UTC.</para>
		/// <para lang="pt-br">Marca de tempo. Time UTC.</para>
		/// <para lang="ru">Отметка времени. В UTC.</para>
		/// <para lang="zh-cn">时间戳记。位于 UTC。</para>
		/// </summary>
		[ArgumentDirections(ArgumentDirections.InputOutput)]
		[Category("Input/Output")]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[Description("Gets or sets the timestamp. In UTC.")]
		[Display(AutoGenerateField = false, Order = 2901, ShortName = "Timestamp (UTC)")]
		[DisplayName("Timestamp")]
		[RefreshProperties(RefreshProperties.All)]
		[ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
		[ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
		[PropertyBehavior(true)]
		[ColumnDisplay(MinimumWidth = -154)]
		[InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
		public new DateTime Timestamp
		{
			get
			{
				return base.Timestamp;
			}

			set
			{
				base.Timestamp = value;
			}
		}

		/// <summary>
		/// <para lang="en">Gets or sets the timestamp. In local time.</para>
		/// <para lang="cs">Získá nebo nastaví čas. Je v místním čase.</para>
		/// <para lang="de">Zeitpunkt der Erstellung der Daten in der OPC-Quelle. In Ortszeit.</para>
		/// <para lang="es">Tiempo. En la hora local.</para>
		/// <para lang="fr">Estampille. À l'heure locale.</para>
		/// <para lang="it">Marca temporale. Nell'orario locale.</para>
		/// <para lang="ja">データのタイムスタンプ。 現地時刻。</para>
		/// <para lang="ko">자료의 타임스탬프. 현지 시간.</para>
		/// <para lang="pl">Znacznik czasu. W czasie lokalnym.</para>
		/// <para lang="pt-br">Marca de tempo. Time local.</para>
		/// <para lang="ru">Отметка времени. В местном времени.</para>
		/// <para lang="zh-cn">时间戳记。位于本地时间。</para>
		/// </summary>
		[ArgumentDirections(ArgumentDirections.InputOutput)]
		[Category("Input/Output")]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[Description("Gets or sets the timestamp. In local time.")]
		[Display(AutoGenerateField = true, Order = 2902, ShortName = "Timestamp (Local)")]
		[DisplayName("Timestamp Local")]
		[RefreshProperties(RefreshProperties.All)]
		[ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
		[ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
		[XmlIgnore]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[PropertyBehavior(false)]
		[ColumnDisplay(MinimumWidth = -154)]
		[InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
		public new DateTime TimestampLocal
		{
			get
			{
				return base.TimestampLocal;
			}

			set
			{
				base.TimestampLocal = value;
			}
		}

		/// <summary>
		/// <para lang="en">Gets or sets the data value.</para>
		/// <para lang="cs">Získá nebo nastaví datovou hodnotu.</para>
		/// <para lang="de">OPC-Datenwert.</para>
		/// <para lang="es">Valor.</para>
		/// <para lang="fr">Valeur OPC.</para>
		/// <para lang="it">Valore dati.</para>
		/// <para lang="ja">OPC データの値。</para>
		/// <para lang="ko">OPC 자료의 값.</para>
		/// <para lang="pl">Wartość.</para>
		/// <para lang="pt-br">Valor.</para>
		/// <para lang="ru">Значение.</para>
		/// <para lang="zh-cn">值。</para>
		/// </summary>
		[ArgumentDirections(ArgumentDirections.InputOutput)]
		[Category("Input/Output")]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[Description("Gets or sets the data value.")]
		[Display(AutoGenerateField = true, Order = 2900, ShortName = "Value")]
		[DisplayName("Value")]
		[PropertyBehavior(true)]
		[ValidValues("BriviNex.BaseLibFactory.ObjectInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[ValidValue(null)]
		[DefaultValue(null)]
		[CanBeNull]
		[ColumnDisplay(MinimumWidth = -120)]
		public new object Value
		{
			get
			{
				return base.Value;
			}

			set
			{
				base.Value = value;
			}
		}

		/// <summary>
		/// <para lang="en">Gets or sets a DAVtq (value, timestamp and quality).</para>
		/// <para lang="cs">Získá nebo nastaví DAVtq (hodnota, čas a kvalita).</para>
		/// <para lang="de">Instanz der Struktur DAVtq (Wert, Zeitstempel und Datenqualität).</para>
		/// <para lang="es">Instancia de DAVtq (valor, tiempo y calidad).</para>
		/// <para lang="fr">Instance de DAVtq (valeur, estampille et qualité).</para>
		/// <para lang="it">Istanza di DAVtq (valore, marca temporale e qualità).</para>
		/// <para lang="ja">DAVtq (値、タイムスタンプと品質)のインスタンス。</para>
		/// <para lang="ko">DAVtq (값, 타임스탬프 및 품질의) 인스턴스.</para>
		/// <para lang="pl">Przypadek.</para>
		/// <para lang="pt-br">Instância de DAVtq (valor, marca de tempo e qualidade).</para>
		/// <para lang="ru">Экземпляр DAVtq (стоимость, временная отметка и качество).</para>
		/// <para lang="zh-cn">DAVtq （值、 时间戳记和质量） 的实例。</para>
		/// </summary>
		[ArgumentDirections(ArgumentDirections.InputOutput)]
		[Category("Input/Output")]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[Description("Gets or sets a DAVtq (value, timestamp and quality).")]
		[Display(AutoGenerateField = false, Order = 2904, ShortName = "Value/Timestamp/Quality")]
		[DisplayName("VTQ")]
		[PropertyBehavior(true)]
		[RefreshProperties(RefreshProperties.All)]
		[ValidValues("BriviNex.EasyOpcFactory.DataAccess.DAVtqInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		public new DAVtq Vtq
		{
			get
			{
				return base.Vtq;
			}

			set
			{
				// Vtq rejects null too, even though Assign can hand a null DAVtq to the base when
				// a read failed; only setting it through this property is checked.
				Always.RequiresNotNull(value, nameof(value));

				base.Vtq = value;
			}
		}

		/// <summary>
		/// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
		/// <param name="context">The destination for this serialization.</param>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The base data is written first, then StatusInfo under the key the serialization
			// constructor reads.
			Always.RequiresNotNull(info, nameof(info));

			base.GetObjectData(info, context);
			info.AddValue("StatusInfo", StatusInfo);
		}

		/// <summary>
		/// Reads the XML element content of the object.
		/// </summary>
		/// <param name="reader">The XML reader to read from.</param>
		protected override void ReadXmlElement(XmlReader reader)
		{
			base.ReadXmlElement(reader);
			// StatusInfo is read after the base content, in the same order WriteXmlElement writes
			// it; a missing element gives Unknown, matching the DefaultValue on the property.
			StatusInfo = reader.ReadElementContentAsEnumWithDefault<StatusInfo>("StatusInfo", XmlNs, StatusInfo.Unknown);
		}

		/// <summary>
		/// Writes the XML element content of the object.
		/// </summary>
		/// <param name="writer">The XML writer to write to.</param>
		protected override void WriteXmlElement(XmlWriter writer)
		{
			base.WriteXmlElement(writer);
			// The default value is passed along with StatusInfo, which lets the writer treat
			// Unknown as the default; the reader takes a missing element as Unknown, so the value
			// survives the round trip.
			writer.WriteElementStringAsEnumWithDefault("StatusInfo", XmlNs, StatusInfo, StatusInfo.Unknown);
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private string XmlNs
		{
			get
			{
				// The namespace comes from the data contract of this type, so XML reading and
				// writing use the same namespace for StatusInfo.
				return ObjectUtilities.DataContractStaticNamespace(this);
			}
		}

		[NotNull]
		private DAItemPointReadArguments DeepClone()
		{
			// Cloning uses the copy constructor, so a copy holds base state and StatusInfo.
			return new DAItemPointReadArguments(this);
		}

		/// <summary>
		/// Reset and ShouldSerialize pairs are found by name through the designer and property
		/// grid; a rename breaks that link without any compiler error.
		/// </summary>
		private void ResetQuality()
		{
			Quality = DefaultQuality;
		}

		private bool ShouldSerializeQuality()
		{
			// A quality equal to DefaultQuality is not persisted by the designer; Reset puts it
			// back to that same default.
			return Quality != DefaultQuality;
		}

		private void ResetTimestamp()
		{
			Timestamp = DefaultTimestamp;
		}

		private bool ShouldSerializeTimestamp()
		{
			// Timestamp is compared with its own default; TimestampLocal is checked against a
			// separate default and is also marked XmlIgnore.
			return Timestamp != DefaultTimestamp;
		}

		private void ResetTimestampLocal()
		{
			TimestampLocal = DefaultTimestampLocal;
		}

		private bool ShouldSerializeTimestampLocal()
		{
			return TimestampLocal != DefaultTimestampLocal;
		}

		private void ResetVtq()
		{
			Vtq = DefaultVtq;
		}

		private bool ShouldSerializeVtq()
		{
			// Uses the != operator of DAVtq against DefaultVtq, so the result rests on how DAVtq
			// defines equality.
			return Vtq != DefaultVtq;
		}
	}
}
