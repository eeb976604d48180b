/*
 * Paints a flat button whose image follows its state: the mouse, focus and enable handlers update
 * two flags and call Invalidate, and painting then reads the BackgroundImage getter, which picks
 * an image in this order: disabled, pressed and focused, pressed, mouse over, focused, normal.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Galtarix.DES.Input.Pelvitia.UI.Controls
{
    /// <summary>
    /// Flat button drawn with a background image per state: normal, disabled, focused, mouse over,
    /// pressed and pressed+focused. A state without its own image falls back to the normal one.
    /// </summary>
    public class GaltarixButton : Button
    {
        /// <summary>
        /// Keeps the set image, because the getter returns a state image in its place whenever one
        /// applies.
        /// </summary>
        private Image normalImage;
        private bool mouseOver;
        private bool pressed;

        public GaltarixButton()
        {
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
            BackgroundImageLayout = ImageLayout.Stretch;
        }

        public Image BackgroundImageDisabled { get; set; }

        public Image BackgroundImageFocused { get; set; }

        public Image BackgroundImageMouseOver { get; set; }

        public Image BackgroundImagePressed { get; set; }

        public Image BackgroundImagePressedFocused { get; set; }

        /// <summary>
        /// Set: the normal image. Get: the image of the current state, which is what gets painted.
        /// </summary>
        public override Image BackgroundImage
        {
            get
            {
                Image state = null;
                // Example: a focused button held down, with no PressedFocused image, uses the
                // Pressed image; if that is null too, the normal image is used.
                if (!Enabled)
                    state = BackgroundImageDisabled;
                else if (pressed && Focused)
                    state = BackgroundImagePressedFocused ?? BackgroundImagePressed;
                else if (pressed)
                    state = BackgroundImagePressed;
                else if (mouseOver)
                    state = BackgroundImageMouseOver;
                else if (Focused)
                    state = BackgroundImageFocused;
                return state ?? normalImage;
            }
            set
            {
                normalImage = value;
                base.BackgroundImage = value;
                // Repaints at once so the new normal image shows without waiting for a state
                // change.
                Invalidate();
            }
        }

        protected override void OnMouseEnter(EventArgs e) { mouseOver = true; Invalidate(); base.OnMouseEnter(e); }

        /// <summary>
        /// Clears pressed as well, so a button dragged off while held down does not keep its
        /// pressed image.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e) { mouseOver = false; pressed = false; Invalidate(); base.OnMouseLeave(e); }

        protected override void OnMouseDown(MouseEventArgs e) { pressed = true; Invalidate(); base.OnMouseDown(e); }

        protected override void OnMouseUp(MouseEventArgs e) { pressed = false; Invalidate(); base.OnMouseUp(e); }

        protected override void OnGotFocus(EventArgs e) { Invalidate(); base.OnGotFocus(e); }

        /// <summary>
        /// Clears pressed too, so the pressed image does not stay on after focus moves away
        /// mid-click.
        /// </summary>
        protected override void OnLostFocus(EventArgs e) { pressed = false; Invalidate(); base.OnLostFocus(e); }

        protected override void OnEnabledChanged(EventArgs e) { Invalidate(); base.OnEnabledChanged(e); }
    }
}
