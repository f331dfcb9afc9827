using System.Drawing;
using System.Windows.Forms;

namespace Velvivel.IC.RCNet.UserControls
{
    /// <summary>
    /// Header strip of the method UIs: the device image (if any) and the configured device name.
    /// </summary>
    public class DeviceNamePanel : UserControl
    {
        private readonly PictureBox pictureBoxDevice;
        private readonly Label labelDeviceName;

        public DeviceNamePanel()
        {
            this.pictureBoxDevice = new PictureBox
            {
                Dock = DockStyle.Left,
                SizeMode = PictureBoxSizeMode.Zoom,
                Width = 0,
                Name = "pictureBoxDevice"
            };
            this.labelDeviceName = new Label
            {
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleLeft,
                Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold),
                Name = "labelDeviceName"
            };
            this.Controls.Add(this.labelDeviceName);
            this.Controls.Add(this.pictureBoxDevice);
        }

        public string DeviceName
        {
            get { return this.labelDeviceName.Text; }
            set { this.labelDeviceName.Text = value; }
        }

        /// <summary>
        /// The image column takes the panel's height as width while an image is set, and no room
        /// without one.
        /// </summary>
        public Image DeviceImage
        {
            get { return this.pictureBoxDevice.Image; }
            set
            {
                this.pictureBoxDevice.Image = value;
                this.pictureBoxDevice.Width = value == null ? 0 : this.Height;
            }
        }
    }
}
