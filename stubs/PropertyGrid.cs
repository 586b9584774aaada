// Stand-in for the host's property grid framework: localizable attributes that read their texts from the named
// resources, the general platform settings object, grid cell contents, help ids and the grid's list interfaces.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects;
using torneTec.Visualization.GridControlLibrary;

namespace torneTec.Visualization
{
    /// <summary>The help topic of a property or object.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class HelpIDAttribute : Attribute
    {
        public HelpIDAttribute(int helpId) => HelpId = helpId;

        public int HelpId { get; }
    }

    /// <summary>Help requested for a topic given by its id.</summary>
    public class HelpIdEventArgs : HelpEventArgs
    {
        public HelpIdEventArgs(int helpId, Point mousePos) : base(mousePos) => HelpId = helpId;

        public int HelpId { get; }
    }
}

namespace torneTec.Visualization.GridControlLibrary
{
    /// <summary>A cell of the host's grid control.</summary>
    public class GridCell
    {
        public Rectangle Bounds { get; set; }
    }
}

namespace torneTec.Common.PropertyGrid
{
    using torneTec.Visualization.PropertyGrid;

    /// <summary>Display name of an enum value, read from the named resources.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class LocalizableEnumDescription : Attribute
    {
        private readonly LocalizedText text;

        public LocalizableEnumDescription(string resourceKey, string resourceManagerName, string assemblyName) =>
            text = new LocalizedText(resourceKey, resourceManagerName, assemblyName);

        public string DisplayName => text.Value;
    }
}

namespace torneTec.Visualization.PropertyGrid
{
    /// <summary>
    /// A text looked up by key in the resources <c>new ResourceManager(baseName, Assembly.Load(assemblyName))</c>;
    /// where there is no such assembly or resource, a static property of that name on the class named
    /// <c>baseName</c>, else the key itself.
    /// </summary>
    internal sealed class LocalizedText
    {
        private readonly string key;
        private readonly string baseName;
        private readonly string assemblyName;

        public LocalizedText(string key, string baseName, string assemblyName)
        {
            this.key = key;
            this.baseName = baseName;
            this.assemblyName = assemblyName;
        }

        public string Value
        {
            get
            {
                try
                {
                    var text = new ResourceManager(baseName, Assembly.Load(assemblyName)).GetString(key);
                    if (text != null)
                    {
                        return text;
                    }
                }
                catch (Exception e) when (e is System.IO.IOException || e is MissingManifestResourceException)
                {
                }

                var property = AppDomain.CurrentDomain.GetAssemblies()
                    .Select(a => a.GetType(baseName, false))
                    .FirstOrDefault(t => t != null)?
                    .GetProperty(key, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
                return property?.GetValue(null) as string ?? key;
            }
        }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class LocalizableDisplayNameAttribute : DisplayNameAttribute
    {
        private readonly LocalizedText text;

        public LocalizableDisplayNameAttribute(string resourceKey, string resourceManagerName, string assemblyName) =>
            text = new LocalizedText(resourceKey, resourceManagerName, assemblyName);

        public override string DisplayName => text.Value;
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class LocalizableDescriptionAttribute : DescriptionAttribute
    {
        private readonly LocalizedText text;

        public LocalizableDescriptionAttribute(string resourceKey, string resourceManagerName, string assemblyName) =>
            text = new LocalizedText(resourceKey, resourceManagerName, assemblyName);

        public override string Description => text.Value;
    }

    /// <summary>A localized category; <see cref="SortOrder"/> orders the categories of a grid.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class LocalizableCategoryAttribute : CategoryAttribute
    {
        private readonly LocalizedText text;

        public LocalizableCategoryAttribute(string resourceKey, string resourceManagerName, string assemblyName, int sortOrder = 0)
            : base(resourceKey)
        {
            text = new LocalizedText(resourceKey, resourceManagerName, assemblyName);
            SortOrder = sortOrder;
        }

        public int SortOrder { get; }

        protected override string GetLocalizedString(string value) => text.Value;
    }

    /// <summary>A button shown for a method in the grid, with a localized text.</summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
    public sealed class ActionButtonAttribute : Attribute
    {
        private readonly LocalizedText text;

        public ActionButtonAttribute(string resourceKey, string resourceManagerName, string assemblyName) =>
            text = new LocalizedText(resourceKey, resourceManagerName, assemblyName);

        public string Text => text.Value;
    }

    /// <summary>Position of a property within its category.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class SortOrderAttribute : Attribute
    {
        public SortOrderAttribute(int order) => Order = order;

        public int Order { get; }
    }

    /// <summary>Whether the grid may sort a list's items.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class SortableViewAttribute : Attribute
    {
        public SortableViewAttribute(bool sortable) => Sortable = sortable;

        public bool Sortable { get; }
    }

    /// <summary>Binds a property's editability to a boolean property of the same object (or its negation).</summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public sealed class DependencyInvokeBindingAttribute : Attribute
    {
        public DependencyInvokeBindingAttribute(string propertyName, bool enabledWhen)
        {
            PropertyName = propertyName;
            EnabledWhen = enabledWhen;
        }

        public string PropertyName { get; }

        public bool EnabledWhen { get; }
    }

    /// <summary>A list the grid shows item by item.</summary>
    public interface IPropertyGridBaseList
    {
        int Count { get; }

        Type ListItemType { get; }

        object Item(int index);
    }

    public interface INotifyListChanged
    {
        event EventHandler ListChanged;
    }

    /// <summary>Restricts the values the grid offers for an enum property.</summary>
    public interface IRestrictEnumeration
    {
        bool IsValidEnumValue(string propertyName, Type enumType, object enumValue);
    }

    /// <summary>The host's property grid.</summary>
    public interface IXGrid2
    {
        object[] SelectedObjects { get; set; }
    }

    /// <summary>The value of a property on the objects a grid shows.</summary>
    public class PropertyHolder
    {
        public PropertyHolder(PropertyDescriptor propertyDescriptor, params object[] reflectedObjects)
        {
            PropertyDescriptor = propertyDescriptor;
            ReflectedObjects = reflectedObjects;
        }

        public PropertyDescriptor PropertyDescriptor { get; }

        public object[] ReflectedObjects { get; }

        public object Value => PropertyDescriptor.GetValue(ReflectedObjects[0]);

        public bool IsReadOnly => PropertyDescriptor.IsReadOnly;

        public void SetSingleValue(int index, object value) => PropertyDescriptor.SetValue(ReflectedObjects[index], value);
    }

    /// <summary>The drawn content of a grid cell that shows a property; derived classes draw and handle input.</summary>
    public abstract class GridCellContentBase
    {
        public GridCell Cell { get; set; }

        public PropertyHolder PropertyHolder { get; set; }

        public Control ParentControl { get; set; }

        public abstract void Draw(PaintEventArgs e);

        public virtual void OnKeyUp(KeyEventArgs e) => ParentControl?.Invalidate();

        public virtual void OnMouseDown(MouseEventArgs e) => ParentControl?.Invalidate();

        public virtual void OnMouseUp(MouseEventArgs e) => ParentControl?.Invalidate();

        public virtual void OnMouseMove(MouseEventArgs e)
        {
        }

        public virtual void OnMouseEnter(EventArgs e) => ParentControl?.Invalidate();

        public virtual void OnMouseLeave(EventArgs e) => ParentControl?.Invalidate();
    }

    /// <summary>
    /// The general settings every platform shows; <see cref="EnablePlatform"/> is the platform's own switch.
    /// </summary>
    public abstract class GeneralSettingsBase : INotifyPropertyChanged
    {
        private readonly DeviceExtensionBase device;

        protected GeneralSettingsBase(DeviceExtensionBase device) => this.device = device;

        public event PropertyChangedEventHandler PropertyChanged;

        public virtual bool EnablePlatform
        {
            get => device.EnablePlatform;
            set => device.EnablePlatform = value;
        }

        public virtual bool DisplayStatusInformation { get; set; }

        public virtual AutomaticReconnectBehavior AutomaticReconnectBehavior { get; set; }

        public virtual OnlineCalibrationBehavior StartOnlineCalibrationBehavior { get; set; }

        public virtual OnlineCalibrationBehavior ResumeOnlineCalibrationBehavior { get; set; }

        public bool SupportsStartOnlineCalibrationBehavior(OnlineCalibrationBehavior behavior) => Enum.IsDefined(typeof(OnlineCalibrationBehavior), behavior);

        public bool SupportsResumeOnlineCalibrationBehavior(OnlineCalibrationBehavior behavior) => Enum.IsDefined(typeof(OnlineCalibrationBehavior), behavior);

        /// <summary>Whether the grid may offer <paramref name="enumValue"/> for the property.</summary>
        public bool IsValidEnumValue(string propertyName, Type enumType, object enumValue)
        {
            if (!Enum.IsDefined(enumType, enumValue))
            {
                return false;
            }

            switch (propertyName)
            {
                case nameof(StartOnlineCalibrationBehavior):
                    return SupportsStartOnlineCalibrationBehavior((OnlineCalibrationBehavior)enumValue);
                case nameof(ResumeOnlineCalibrationBehavior):
                    return SupportsResumeOnlineCalibrationBehavior((OnlineCalibrationBehavior)enumValue);
                default:
                    return true;
            }
        }

        /// <summary>Makes the grid read the property again.</summary>
        public void UpdateGridProperty(string propertyName) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
