// A stand-in for the maker's shared library (Infragistics.Win): appearances and their resolution.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
    /// <summary>
    /// Horizontal alignment.
    /// </summary>
    public enum HAlign
    {
        /// <summary>The default alignment.</summary>
        Default,
        /// <summary>Left.</summary>
        Left,
        /// <summary>Centre.</summary>
        Center,
        /// <summary>Right.</summary>
        Right
    }

    /// <summary>
    /// Vertical alignment.
    /// </summary>
    public enum VAlign
    {
        /// <summary>The default alignment.</summary>
        Default,
        /// <summary>Top.</summary>
        Top,
        /// <summary>Middle.</summary>
        Middle,
        /// <summary>Bottom.</summary>
        Bottom
    }

    /// <summary>
    /// One flag an appearance property: the properties a resolve still asks for.
    /// </summary>
    [Flags]
    public enum AppearancePropFlags
    {
        /// <summary>The image.</summary>
        Image = 1,
        /// <summary>The image's horizontal alignment.</summary>
        ImageHAlign = 2,
        /// <summary>The image's vertical alignment.</summary>
        ImageVAlign = 4,
        /// <summary>The text's horizontal alignment.</summary>
        TextHAlign = 8,
        /// <summary>The text's vertical alignment.</summary>
        TextVAlign = 16,
        /// <summary>The fore colour.</summary>
        ForeColor = 32,
        /// <summary>The back colour.</summary>
        BackColor = 64,
        /// <summary>The background image.</summary>
        ImageBackground = 128,
        /// <summary>Every property.</summary>
        All = 255
    }

    #region AppearanceData

    /// <summary>
    /// The resolved values of an appearance.
    /// </summary>
    public struct AppearanceData
    {
        /// <summary>The image: an Image, or an index or key into an ImageList.</summary>
        public object Image;
        /// <summary>The image's horizontal alignment.</summary>
        public HAlign ImageHAlign;
        /// <summary>The image's vertical alignment.</summary>
        public VAlign ImageVAlign;
        /// <summary>The text's horizontal alignment.</summary>
        public HAlign TextHAlign;
        /// <summary>The text's vertical alignment.</summary>
        public VAlign TextVAlign;
        /// <summary>The fore colour.</summary>
        public Color ForeColor;
        /// <summary>The back colour.</summary>
        public Color BackColor;
        /// <summary>The background image.</summary>
        public Image ImageBackground;

        /// <summary>
        /// True when the property has a value.
        /// </summary>
        public bool HasPropertyBeenSet(AppearancePropFlags property)
        {
            switch (property)
            {
                case AppearancePropFlags.Image: return this.Image != null;
                case AppearancePropFlags.ImageHAlign: return this.ImageHAlign != HAlign.Default;
                case AppearancePropFlags.ImageVAlign: return this.ImageVAlign != VAlign.Default;
                case AppearancePropFlags.TextHAlign: return this.TextHAlign != HAlign.Default;
                case AppearancePropFlags.TextVAlign: return this.TextVAlign != VAlign.Default;
                case AppearancePropFlags.ForeColor: return !this.ForeColor.IsEmpty;
                case AppearancePropFlags.BackColor: return !this.BackColor.IsEmpty;
                case AppearancePropFlags.ImageBackground: return this.ImageBackground != null;
            }
            return false;
        }

        /// <summary>
        /// The image itself, or the list's image at its index or key.
        /// </summary>
        public Image GetImage(ImageList imageList)
        {
            if (this.Image is Image)
                return (Image)this.Image;
            if (imageList == null)
                return null;
            if (this.Image is int)
            {
                int index = (int)this.Image;
                return index >= 0 && index < imageList.Images.Count ? imageList.Images[index] : null;
            }
            string key = this.Image as string;
            return key != null ? imageList.Images[key] : null;
        }
    }

    #endregion // AppearanceData

    #region Appearance

    /// <summary>
    /// A settable appearance.
    /// </summary>
    public class Appearance
    {
        /// <summary>The image: an Image, or an index or key into an ImageList.</summary>
        public object Image { get; set; }
        /// <summary>The image's horizontal alignment.</summary>
        public HAlign ImageHAlign { get; set; }
        /// <summary>The image's vertical alignment.</summary>
        public VAlign ImageVAlign { get; set; }
        /// <summary>The text's horizontal alignment.</summary>
        public HAlign TextHAlign { get; set; }
        /// <summary>The text's vertical alignment.</summary>
        public VAlign TextVAlign { get; set; }
        /// <summary>The fore colour.</summary>
        public Color ForeColor { get; set; }
        /// <summary>The back colour.</summary>
        public Color BackColor { get; set; }
        /// <summary>The background image.</summary>
        public Image ImageBackground { get; set; }

        /// <summary>
        /// Copies what this appearance has set into what is still asked for, and clears those flags.
        /// </summary>
        public void MergeData(ref AppearanceData appData, ref AppearancePropFlags flags)
        {
            AppearanceData own = new AppearanceData();
            own.Image = this.Image;
            own.ImageHAlign = this.ImageHAlign;
            own.ImageVAlign = this.ImageVAlign;
            own.TextHAlign = this.TextHAlign;
            own.TextVAlign = this.TextVAlign;
            own.ForeColor = this.ForeColor;
            own.BackColor = this.BackColor;
            own.ImageBackground = this.ImageBackground;
            for (AppearancePropFlags flag = AppearancePropFlags.Image; flag < AppearancePropFlags.All; flag = (AppearancePropFlags)((int)flag << 1))
            {
                if ((flags & flag) == 0 || !own.HasPropertyBeenSet(flag))
                    continue;
                switch (flag)
                {
                    case AppearancePropFlags.Image: appData.Image = own.Image; break;
                    case AppearancePropFlags.ImageHAlign: appData.ImageHAlign = own.ImageHAlign; break;
                    case AppearancePropFlags.ImageVAlign: appData.ImageVAlign = own.ImageVAlign; break;
                    case AppearancePropFlags.TextHAlign: appData.TextHAlign = own.TextHAlign; break;
                    case AppearancePropFlags.TextVAlign: appData.TextVAlign = own.TextVAlign; break;
                    case AppearancePropFlags.ForeColor: appData.ForeColor = own.ForeColor; break;
                    case AppearancePropFlags.BackColor: appData.BackColor = own.BackColor; break;
                    case AppearancePropFlags.ImageBackground: appData.ImageBackground = own.ImageBackground; break;
                }
                flags &= ~flag;
            }
        }
    }

    #endregion // Appearance
}
