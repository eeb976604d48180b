using System.Drawing;
using System.Windows.Forms;

namespace Galtarix.DES.Input.Pelvitia.UI.Controls
{
    // Factory used to create buttons such that they share a common style
	public class ButtonFactory
	{
		#region Constructors - Singleton Pattern
		/// <summary>
		/// Private so that the shared Instance field is the only ButtonFactory, and every caller
		/// gets the same styling.
		/// </summary>
		private ButtonFactory()
		{
		}
		#endregion

		#region Utility Methods - Factory
        /// <summary>
        /// Every destination button gets the same fixed size, colour and margin. The caller reads
        /// the shortcut back from Tag when the button is clicked.
        /// </summary>
        public Button CreateDestinationShortcutButton( string buttonName, Bitmap buttonImage, string buttonText, Galtarix.DES.Input.Common.Model.Shortcut.Shortcut buttonTag )
        {
            // Set the "Tag" to the shortcut object associated with this button
            return new Button
            {
                ImageAlign  = ContentAlignment.TopCenter,
                UseVisualStyleBackColor = false,
                Margin      = new Padding( 30, 30, 0, 0 ),
                TextAlign   =  ContentAlignment.BottomCenter,
                Size        = new Size( 108, 108 ),
                Name        = buttonName,
                Image       = buttonImage,
                Text        = buttonText,
                BackColor   = Color.FromArgb( 231, 241, 251 ),
                Tag         = buttonTag
            };
        }

        // Creates an instance of a relatively small galtarix button
        public GaltarixButton CreateSmallGaltarixButton( string buttonName, string buttonText )
        {
            GaltarixButton button = CreateGaltarixButton( buttonName, buttonText );
            // The small-button sizing runs before the margin is zeroed, so the zero margin set on
            // the next line is the value that stays.
            GaltarixSmallButtonUtil.InitializeSmallButton( button );
            button.Margin = new Padding( 0 );
            return button;
        }

        // Creates an instance of a medium sized galtarix button
        public GaltarixButton CreateMediumGaltarixButton( string buttonName, string buttonText )
        {
            GaltarixButton button = CreateGaltarixButton( buttonName, buttonText );
            GaltarixButtonUtil.InitializeMediumButton( button );
            return button;
        }

        /// <summary>
        /// Sets only Name and Text. Size, colours and margin are left to the caller's Initialize
        /// helper, so each public factory method must apply its sizing after this call.
        /// </summary>
        private static GaltarixButton CreateGaltarixButton( string buttonName, string buttonText )
        {
            // Set the name and text of the button
            return new GaltarixButton
            {
                Name = buttonName,
                Text = buttonText
            };
        }
		#endregion

        #region Singleton Instance
		// Singleton referenece exposed to users of ButtonFactory
		public static readonly ButtonFactory Instance = new ButtonFactory();
        #endregion
	}
}
