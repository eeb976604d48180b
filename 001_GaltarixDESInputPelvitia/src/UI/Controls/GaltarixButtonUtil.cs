/*
 * Configures GaltarixButton instances with a set of six state images and a borderless flat look,
 * then sizes them. The three medium initializers each pass a different resource image set to
 * InitializeGaltarixButton, then fix the size at 170x66 with a 10-pixel margin above and to the
 * right. The small title-bar initializer sizes the button to its normal image instead. All four of
 * these initializers pass the normal image again as the mouse-over image, so hovering shows no
 * separate picture.
 */
using System.Drawing;
using System.Windows.Forms;
using Galtarix.DES.Input.Pelvitia.Properties;

namespace Galtarix.DES.Input.Pelvitia.UI.Controls
{
    /// <summary>
    /// Sets up GaltarixButtons with their state images; the medium buttons are the 170x66 dialog
    /// buttons.
    /// </summary>
    public static class GaltarixButtonUtil
    {
        /// <summary>
        /// Assigns one image per button state. The flat settings below stop the button from drawing
        /// a border or a hover or press colour over those images.
        /// </summary>
        public static void InitializeGaltarixButton(GaltarixButton button, Image normal, Image disabled, Image focused, Image mouseOver, Image pressed, Image pressedFocused)
        {
            button.BackgroundImage = normal;
            button.BackgroundImageDisabled = disabled;
            button.BackgroundImageFocused = focused;
            button.BackgroundImageMouseOver = mouseOver;
            button.BackgroundImagePressed = pressed;
            button.BackgroundImagePressedFocused = pressedFocused;
            // Stretch scales each image to the button's size, so an image of another size still
            // fills the button.
            button.BackgroundImageLayout = ImageLayout.Stretch;
            button.FlatStyle = FlatStyle.Flat;
            button.FlatAppearance.BorderSize = 0;
            button.FlatAppearance.MouseDownBackColor = Color.Transparent;
            button.FlatAppearance.MouseOverBackColor = Color.Transparent;
        }

        public static void InitializeMediumButton(GaltarixButton button)
        {
            InitializeGaltarixButton(button, Resources.PBRButtonN, Resources.PBRButtonD, Resources.PBRButtonNF,
                Resources.PBRButtonN, Resources.PBRButtonS, Resources.PBRButtonSF);
            SetMediumSize(button);
        }

        public static void InitializeMediumCancelButton(GaltarixButton button)
        {
            InitializeGaltarixButton(button, Resources.PBCancelN, Resources.PBCancelD, Resources.PBCancelNF,
                Resources.PBCancelN, Resources.PBCancelS, Resources.PBCancelSF);
            SetMediumSize(button);
        }

        public static void InitializeMediumScanButton(GaltarixButton button)
        {
            InitializeGaltarixButton(button, Resources.PBScanN, Resources.PBScanD, Resources.PBScanNF,
                Resources.PBScanN, Resources.PBScanS, Resources.PBScanSF);
            SetMediumSize(button);
        }

        private static void SetMediumSize(GaltarixButton button)
        {
            button.Size = new Size(170, 66);
            // Padding takes left, top, right, bottom, so this leaves 10 pixels above and to the
            // right of the button and none on the other sides.
            button.Margin = new Padding(0, 10, 10, 0);
        }
    }

    /// <summary>
    /// Sets up the small title-bar buttons (Help, Log On) with the DES_titlebar images.
    /// </summary>
    public static class GaltarixSmallButtonUtil
    {
        public static void InitializeSmallButton(GaltarixButton button)
        {
            Image normal = Resources.DES_titlebar_normal;
            GaltarixButtonUtil.InitializeGaltarixButton(button, normal, Resources.DES_titlebar_disabled,
                Resources.DES_titlebar_normal_focus, normal, Resources.DES_titlebar_pressed, Resources.DES_titlebar_pressed_focus);
            // The button takes the pixel size of the normal title-bar image rather than a fixed
            // size.
            button.Size = normal.Size;
        }
    }
}
