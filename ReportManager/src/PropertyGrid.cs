using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;

namespace ReportManager
{
    // The property-grid layer under ReportAttr and the Chart*Attr tables: one row (PropertySpec)
    // and its descriptor, the row templates (RptProp), the list and range converters.

    /// <summary>One row of a PropertyTable.</summary>
    internal class PropertySpec
    {
        public PropertySpec(string category, string name, string description, Type type, bool visible)
        {
            Category = category;
            Name = name;
            Description = description;
            Type = type;
            Visible = visible;
        }

        public string Category;
        public string Name;
        public string Description;
        /// <summary>The type the row was declared with.</summary>
        public Type Type;
        public object Value;
        /// <summary>Data kept with the row for its editor (e.g. the packed text formats of a caption).</summary>
        public object ExtendData;
        public bool Visible;
        public bool ReadOnly;
        public TypeConverter Converter;
        public EditorAttribute Editor;
        /// <summary>Extra converter types and attribute; PropertyTable adds them when set.</summary>
        public Type PropertyType;
        public Type ComponentType;
        public Attribute Def;
    }

    /// <summary>Descriptor of one PropertySpec: the grid reads and writes the row's Value through it.</summary>
    internal class CPropertyDescriptor : PropertyDescriptor
    {
        private readonly PropertySpec spec;

        /// <remarks>Rows of different categories share display names (Caption, Font...); the member
        /// name includes the category so that grids keying their rows by name keep them apart.</remarks>
        public CPropertyDescriptor(ref PropertySpec spec, Attribute[] attrs, bool unused)
            : base(spec.Category + "\u0001" + spec.Name, attrs)
        {
            this.spec = spec;
        }

        public override string Category => spec.Category;
        public override string Description => spec.Description;
        public override string DisplayName => spec.Name;
        public override Type ComponentType => typeof(PropertyTable);
        public override bool IsReadOnly => spec.ReadOnly;
        public override Type PropertyType => spec.Type ?? typeof(object);

        /// <summary>The row's own converter; else that of the value when it is not of the declared type (a nested table).</summary>
        public override TypeConverter Converter
        {
            get
            {
                if (spec.Converter != null)
                    return spec.Converter;
                if (spec.Value != null && spec.Type != null && !spec.Type.IsInstanceOfType(spec.Value))
                    return TypeDescriptor.GetConverter(spec.Value);
                return base.Converter;
            }
        }

        public override bool CanResetValue(object component) => false;
        public override void ResetValue(object component) { }
        public override bool ShouldSerializeValue(object component) => false;
        public override object GetValue(object component) => spec.Value;

        public override void SetValue(object component, object value)
        {
            spec.Value = value;
            OnValueChanged(component, EventArgs.Empty);
        }
    }

    /// <summary>Template of a row: resource keys of its name and description, type, visibility.</summary>
    internal class RptProp
    {
        public string name;
        public string Description;
        public Type dataType;
        public bool visible;

        public RptProp() { }

        public RptProp(string name, string description, Type dataType, bool visible)
        {
            this.name = name;
            this.Description = description;
            this.dataType = dataType;
            this.visible = visible;
        }
    }

    /// <summary>Shows an int row as one of a fixed list of texts (_hash: value → text).</summary>
    internal class ComboBoxItemTypeConvert : TypeConverter
    {
        public Hashtable _hash = new Hashtable();

        public ComboBoxItemTypeConvert() { }

        public virtual void GetConvertHash(object parent, string[] items) { }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) => true;
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) => true;

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            ArrayList keys = new ArrayList(_hash.Keys);
            keys.Sort();
            return new StandardValuesCollection(keys);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
            => sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string s)
            {
                foreach (DictionaryEntry e in _hash)
                    if (s.Equals(e.Value))
                        return e.Key;
                int n;
                if (int.TryParse(s, out n))
                    return n;
                throw new ArgumentException(s);
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value != null)
            {
                object text = _hash[value];
                return text != null ? (string)text : value.ToString();
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    /// <summary>A list converter whose texts come from the parent form's resources (keys in a fixed order).</summary>
    internal abstract class ResourceItemsConvert : ComboBoxItemTypeConvert
    {
        private ResourceManager _resManager;
        protected abstract string[] Keys { get; }

        protected ResourceItemsConvert(object parent, string[] items)
        {
            GetConvertHash(parent, items);
        }

        public override void GetConvertHash(object parent, string[] items)
        {
            if (parent != null)
                _resManager = new ResourceManager(parent.GetType());
            ChangeItems();
        }

        /// <summary>Reloads the texts in the current UI culture.</summary>
        public void ChangeItems()
        {
            _hash.Clear();
            if (_resManager == null)
                return;
            string[] keys = Keys;
            for (int i = 0; i < keys.Length; i++)
                _hash.Add(i, _resManager.GetString(keys[i], CultureInfo.CurrentUICulture));
        }
    }

    /// <summary>Line styles, values as ReportChart.ChartLineStyle.</summary>
    internal class CBLineType : ResourceItemsConvert
    {
        public CBLineType(object parent, string[] items) : base(parent, items) { }
        protected override string[] Keys => new[] { "IDS_LINE_SOLID", "IDS_LINE_DASH", "IDS_LINE_DOT", "IDS_LINE_NONE", "IDS_LINE_DOUBLE" };
    }

    /// <summary>Fill gradients, values as ReportChart.ChartGradientType.</summary>
    internal class CBGradientType : ResourceItemsConvert
    {
        public CBGradientType(object parent, string[] items) : base(parent, items) { }
        protected override string[] Keys => new[] { "IDS_GRAD_NONE", "IDS_GRAD_LEFTRIGHT", "IDS_GRAD_TOPBOTTOM", "IDS_GRAD_CENTER", "IDS_GRAD_DIAGLEFT", "IDS_GRAD_DIAGRIGHT", "IDS_GRAD_HCENTER", "IDS_GRAD_VCENTER" };
    }

    /// <summary>Alignment, values as AlignmentType (0 right, 1 centre, 2 left).</summary>
    internal class CBAlignment : ResourceItemsConvert
    {
        public CBAlignment(object parent, string[] items) : base(parent, items) { }
        protected override string[] Keys => new[] { "IDS_ALIGN_RIGHT", "IDS_ALIGN_CENTER", "IDS_ALIGN_LEFT" };
    }

    /// <summary>Axis tick marks.</summary>
    internal class CBTickLocation : ResourceItemsConvert
    {
        public CBTickLocation(object parent, string[] items) : base(parent, items) { }
        protected override string[] Keys => new[] { "IDS_TICK_NONE", "IDS_TICK_INSIDE", "IDS_TICK_OUTSIDE", "IDS_TICK_CROSS" };
    }

    /// <summary>Point marker shapes of a chart series.</summary>
    internal class CBPointMarkerType : ResourceItemsConvert
    {
        public CBPointMarkerType(object parent, string[] items) : base(parent, items) { }
        protected override string[] Keys => new[] { "IDS_MARKER_AUTO", "IDS_MARKER_SQUARE", "IDS_MARKER_CIRCLE", "IDS_MARKER_DIAMOND", "IDS_MARKER_TRIANGLE", "IDS_MARKER_CROSS" };
    }

    /// <summary>Paper orientation: 0 portrait, 1 landscape (FmPageSetup).</summary>
    internal class CBPageDirection : ResourceItemsConvert
    {
        public CBPageDirection(object parent, string[] items) : base(parent, items) { }
        protected override string[] Keys => new[] { "IDS_PAG_PORTRAIT", "IDS_PAG_LANDSCAPE" };
    }

    /// <summary>Table auto formats; 2 hides the grid lines, 3 also the border (ReportAttr.SetTableData).</summary>
    internal class TableAutoFormat : ResourceItemsConvert
    {
        public TableAutoFormat(object parent, string[] items) : base(parent, items) { }
        protected override string[] Keys => new[] { "IDS_TAB_FMT_NONE", "IDS_TAB_FMT_SIMPLE", "IDS_TAB_FMT_NOGRID", "IDS_TAB_FMT_PLAIN" };
    }

    /// <summary>An int typed as text, accepted only within [min, max].</summary>
    internal class CheckIntVlaue : Int32Converter
    {
        private readonly int min, max;

        public CheckIntVlaue(int min, int max)
        {
            this.min = min;
            this.max = max;
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            int n = Convert.ToInt32(base.ConvertFrom(context, culture, value));
            if (n < min || n > max)
                throw new ArgumentOutOfRangeException(null, string.Format("{0} .. {1}", min, max));
            return n;
        }
    }

    /// <summary>A float typed as text, accepted only within [min, max].</summary>
    internal class CheckFloatVlaue : SingleConverter
    {
        private readonly float min, max;

        public CheckFloatVlaue(float min, float max)
        {
            this.min = min;
            this.max = max;
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            float f = Convert.ToSingle(base.ConvertFrom(context, culture, value));
            if (f < min || f > max)
                throw new ArgumentOutOfRangeException(null, string.Format("{0} .. {1}", min, max));
            return f;
        }
    }
}
