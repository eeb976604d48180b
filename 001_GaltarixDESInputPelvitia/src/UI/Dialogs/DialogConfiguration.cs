/*
 * Bundles how a dialog looks (background image, title bar height, transparency colour and width)
 * into read-only objects, and offers a fixed set of shared presets as static fields. The
 * constructor is protected, so outside code gets instances only from these presets or from
 * subclasses. A dialog picks its look by passing a preset to its base class, as HelpDialog does
 * with HelpConfiguration.
 */
using Galtarix.DES.Input.Pelvitia.Properties;
using System.Drawing;




namespace Galtarix.DES.Input.Pelvitia.UI.Dialogs
{
    public class DialogConfiguration
    {
        #region Fields

        /// <summary>
        /// The Purple initializer is always overwritten by the constructor, and every preset below
        /// passes Purple anyway.
        /// </summary>
        private Color transparencyColor = Color.Purple;
        private int width;

        private Image backgroundImage;

        public int Width
        {
            get
            {
                return width;
            }
        }
        
        private int titleBarHeight;

        #endregion
        #region Properties

        public Image BackgroundImage
        {
            get { return this.backgroundImage; }
        }

        public Color TransparencyColor
        {
            get { return transparencyColor; }
        }

        public int TitleBarHeight
        {
            get { return titleBarHeight; }
        }

        #endregion

        #region Constructors

        protected DialogConfiguration(Image backgroundImage, int titleBarHeight, Color transparencyColor, int width)
        {
            this.backgroundImage = backgroundImage;
            this.titleBarHeight = titleBarHeight;
            this.transparencyColor = transparencyColor;
            this.width = width;
        }

        #endregion

        #region Dialog Configurations

        /// <summary>
        /// All presets use a 56 px title bar. The first three take their width from their bitmap,
        /// so a dialog built on BGDialog1 is exactly as wide as that image.
        /// </summary>
        public static DialogConfiguration HelpConfiguration =
            new DialogConfiguration(Resources.BGDialog5, 56, Color.Purple, Resources.BGDialog5.Width);

        public static DialogConfiguration MessageConfiguration = 
            new DialogConfiguration(Resources.BGDialog1, 56, Color.Purple, Resources.BGDialog1.Width);

        public static DialogConfiguration LargeMessageConfiguration = 
            new DialogConfiguration(Resources.BGDialog3, 56, Color.Purple, Resources.BGDialog3.Width);

        /// <summary>
        /// Uses the same BGDialog3 background as LargeMessageConfiguration, but fixes the width at
        /// 1004 instead of taking it from the image.
        /// </summary>
        public static DialogConfiguration DataEntryConfiguration =
            new DialogConfiguration(Resources.BGDialog3, 56, Color.Purple, 1004);

        /// <summary>
        /// This is the same instance as DataEntryConfiguration, not a copy. Static initializers run
        /// in textual order, so this line must stay below DataEntryConfiguration or it would
        /// capture null.
        /// </summary>
        public static DialogConfiguration LogOnConfiguration = DataEntryConfiguration;

        public static DialogConfiguration IndexFieldConfiguration =
            new DialogConfiguration(Resources.BGDialog5, 56, Color.Purple, 1004);

        #endregion
    }
}
