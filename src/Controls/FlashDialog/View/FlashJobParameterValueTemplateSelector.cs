using torneTec.PlatformObjects.ECUDiagnostics2.Controls.FlashDialog.Model;
using System.Windows;
using System.Windows.Controls;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.FlashDialog.View
{
    /// <summary>
    /// Used to select DataTemplate for FlashJobParameterValues.
    /// </summary>
    public class FlashJobParameterValueTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Gets or sets the DataTemplate for ComboBox.
        /// </summary>
        public DataTemplate ComboBox { get; set; }

        /// <summary>
        /// Gets or sets the DataTemplate for the TextBox.
        /// </summary>
        public DataTemplate TextBox { get; set; }

        /// <summary>
        /// Used to get the output for this data template on the current item.
        /// </summary>
        /// <param name="item">The item for which the content should be templated.</param>
        /// <param name="container">The item being templated.</param>
        /// <returns>The FlashJobParameterValue that should be used.</returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FlashJobParameter jobParameter = item as FlashJobParameter;
            if (jobParameter == null)
            {
                // Items that are not a FlashJobParameter get the base result, which is null for
                // DataTemplateSelector.
                return base.SelectTemplate(item, container);
            }

            // A non-empty Values list means a fixed set of choices shown in a ComboBox; an empty
            // list means free text. The choice is made when the item is templated, so later
            // changes to Values do not select again.
            if (jobParameter.Values.Count > 0)
            {
                // Has values
                return ComboBox;
            }
            else
            {
                // No values
                return TextBox;
            }
        }
    }
}
