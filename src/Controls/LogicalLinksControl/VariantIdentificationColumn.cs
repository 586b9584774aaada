/*
 * Button column whose cells are VariantIdentificationCell instances; each cell reads LogicalLinks
 * from this column to find its row's logical link.
 */
using System.Windows.Forms;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.LogicalLinksControl;

public class VariantIdentificationColumn : DataGridViewButtonColumn
{
    /// <summary>
    /// While this is null, every cell paints as empty.
    /// </summary>
    public PmECUDiagnostics2LogicalLinks? LogicalLinks;

    public VariantIdentificationColumn() => CellTemplate = new VariantIdentificationCell();

    public VariantIdentificationColumn(PmECUDiagnostics2LogicalLinks? logicalLinks) : this() =>
        this.LogicalLinks = logicalLinks;

    public override DataGridViewCell CellTemplate
    {
        get => base.CellTemplate;
        set
        {
            base.CellTemplate = value;
        }
    }
}
