using System.Drawing;
using System.Windows.Forms;
using torneTec.Visualization.PropertyGrid;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.ProtocolParametersPage
{
    /// <summary>
    /// Property grid drawing cell for the different protocol icons.
    /// </summary>
    public class ProtocolEqualityPropertyGridDrawingCell : GridCellContentBase
    {
        /// <summary>
        /// Paints the dependend image of the respective protocol on to a <see cref="PropertyGrid"/> cell
        /// </summary>
        /// <param name="e"><see cref="PropertyGrid"/> cell to paint on</param>
        public override void Draw(PaintEventArgs e)
        {
            // The cast requires PropertyHolder.Value to hold a boxed bool; any other type, or
            // null, throws here before anything is drawn.
            Bitmap imageToDraw = ProtocolParametersControl.GetIconToDisplay((bool)this.PropertyHolder.Value);
            // Draws at the cell's top-left corner at the bitmap's own size, with no scaling to the
            // cell bounds.
            e.Graphics.DrawImage(imageToDraw, Cell.Bounds.X, Cell.Bounds.Y, imageToDraw.Width, imageToDraw.Height);
        }

    }

}
