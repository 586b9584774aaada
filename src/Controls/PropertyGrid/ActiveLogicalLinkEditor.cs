using System;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.PropertyGrid;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.PropertyGrid
{
	/// <summary>
	/// The editor to show the logical link type image
	/// </summary>
	public class ActiveLogicalLinkEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			// No dropdown or dialog is offered. The editor only paints an image beside the value.
			return UITypeEditorEditStyle.None;
		}

		public override bool GetPaintValueSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override void PaintValue(PaintValueEventArgs e)
		{
			base.PaintValue(e);

			// Any other value type gets only the base painting.
			ActiveLogicalLinkPropertyGrid val = e.Value as ActiveLogicalLinkPropertyGrid;

			if (val != null)
			{
				Image img;
				switch (val.Type)
				{
					case ECUDiagnosticsLogicalLinkType.IECUProtocol:
						img = DiagDeviceExtension2Resources.ECUProtocol;
						break;

					case ECUDiagnosticsLogicalLinkType.IECUFunctionalGroup:
						img = DiagDeviceExtension2Resources.ECUFunctionalGroup;
						break;

					case ECUDiagnosticsLogicalLinkType.IECUBaseVariant:
						img = DiagDeviceExtension2Resources.ECUBaseVariant;
						break;

					case ECUDiagnosticsLogicalLinkType.IECUVariant:
						img = DiagDeviceExtension2Resources.ECUVariant;
						break;

					// Unrecognised link types fall back to the protocol image.
					default:
						img = DiagDeviceExtension2Resources.ECUProtocol;
						break;
				}

				//image is 16 pixel. If the height of the cell is higher then the heights we center the image within the cell
				Rectangle imgcoordinates = e.Bounds;
				// With a bounds height of 20 and a 16 pixel image, Y moves down (20-16)/2 = 2;
				// integer division gives the same for height 21.
				imgcoordinates.Y = e.Bounds.Y + (e.Bounds.Height - img.Height) / 2;
				// Width and height come from the image, so it is drawn unscaled.
				imgcoordinates.Width = img.Width;
				imgcoordinates.Height = img.Height;

				//we draw the image within the cell
				e.Graphics.DrawImage(img, imgcoordinates.X, imgcoordinates.Y, imgcoordinates.Width, imgcoordinates.Height);
			}


		}

	}
}
