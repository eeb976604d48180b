/*
 * Builds destination shortcut buttons: a fixed default set, and one button for any given Shortcut.
 * InitializeDefaultShortcuts always adds a logon button, then adds send-to-me, send-to-inbox and
 * coversheet shortcuts according to the profile's flags and the logon state, passing each through
 * CreateDestinationShortcutButton. That method takes the button name from a type prefix plus the
 * display value and the image from the icon type, then hands both to ButtonFactory.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using Galtarix.DES.Input.Common.Model.Shortcut;
using Galtarix.DES.Input.Pelvitia.Util;
using Galtarix.DES.Input.Pelvitia.Properties;
using log4net;
using Galtarix.DES.Input.Pelvitia.UI.Controls;
using Galtarix.DES.Input.Common.Model;
using Shortcut = Galtarix.DES.Input.Common.Model.Shortcut.Shortcut;

namespace Galtarix.DES.Input.Pelvitia.Util {
  public sealed class DestinationShortcutButtonUtil {

    /// <summary>
    /// Private, so the static Instance field is the only way to reach the instance methods.
    /// </summary>
    private DestinationShortcutButtonUtil() { }

    /// <summary>
    /// Defines button names for default destination shortcuts.
    /// </summary>
    public enum DefaultShortcutNames {
      LogOn,
      SendToMe,
      KFSInbox,
      Coversheet
    }

    private static readonly ILog logger = LogManager.GetLogger(typeof(DestinationShortcutButtonUtil));

    public static readonly DestinationShortcutButtonUtil Instance = new DestinationShortcutButtonUtil();

    public static readonly string LogonShortcutButtonName = "LogonShortcutButton";
    public static readonly string KdeInboxShortcutButtonId = "KFSInboxShortcut";
    public static readonly string CoversheetShortcutButtonId = "CoversheetShortcut";
    /// <summary>
    /// These are the prefixes GetUniqueButtonName puts before a shortcut's display value; a
    /// PersonalShortcut shown as Reports gets the button name P-Reports, and S- is the prefix used
    /// for SendToInboxShortcut.
    /// </summary>
    public static readonly string CoversheetButtonPrefix = "C-";
    public static readonly string PersonalShortcutPrefix = "P-";
    public static readonly string GroupShortcutPrefix = "Gr-";
    public static readonly string GlobalShortcutPrefix = "G-";
    public static readonly string SendToMeShortcutPrefix = "M-";
    public static readonly string KdeInboxShortcutPrefix = "S-";

    #region Static Methods
    public List<Button> GetDefaultDestinationShortcuts(Profile profile, bool isLoggedOn) {
      return InitializeDefaultShortcuts(profile, isLoggedOn);
    }
    
    private List<Button> InitializeDefaultShortcuts(Profile profile, bool isLoggedOn) {
      List<Button> buttons = new List<Button>();

      //
      // Log On Shortcut Button
      //
      string buttonName = LogonShortcutButtonName;
      // The logon button is made directly through ButtonFactory with a null shortcut, so it gets
      // this fixed name and image instead of the prefix and icon-type lookup used for the other
      // buttons.
      Bitmap buttonImage = Resources.login_color_trans;
      string buttonText = PelvitiaClientUIText.screen_home_label_destination_logon;
      Shortcut shortcut = null;

      Button button = ButtonFactory.Instance.CreateDestinationShortcutButton(buttonName, buttonImage, buttonText, shortcut);
      buttons.Add(button);

      //
      // SendToMe Shortcut
      //
      bool hasSendToMe = profile == null || profile.HasSendToMe;
      bool hasSendToInbox = profile == null || profile.HasSendToInbox;
      bool hasCoversheet = profile == null || profile.HasCoversheet;

       //'Send to Me' shortcut.
      if (isLoggedOn) {
        if (hasSendToMe) {
          buttonText = PelvitiaClientUIText.screen_home_label_destination_sendtome;
          shortcut = new SendToMeShortcut(buttonText, buttonText);
          shortcut.Id = KdeInboxShortcutButtonId;
          button = CreateDestinationShortcutButton(shortcut);
          buttons.Add(button);
        }
      }

      //'Send to Galtarix Output Manager Smart Status Inbox' shortcut
      if (hasSendToInbox) {
        buttonText = PelvitiaClientUIText.screen_home_label_destination_sendtoinbox;
        shortcut = new SendToInboxShortcut(buttonText, buttonText);
        shortcut.Id = KdeInboxShortcutButtonId;
        button = CreateDestinationShortcutButton(shortcut);
        buttons.Add(button);
      }
      // Coversheet shortcut
      if (hasCoversheet) {
        buttonText = PelvitiaClientUIText.screen_home_label_destination_coversheet;
        shortcut = new CoversheetShortcut(buttonText, buttonText);
        shortcut.Id = CoversheetShortcutButtonId;
        button = CreateDestinationShortcutButton(shortcut);
        buttons.Add(button);
      }

      return buttons;
    }
    #endregion


    /// <summary>
    /// The name comes from the type prefix, the image from IconType and the text from DisplayValue.
    /// The shortcut must not be null, since GetUniqueButtonName reads its DisplayValue.
    /// </summary>
    public Button CreateDestinationShortcutButton(Shortcut shortcut) {
      string buttonName = GetUniqueButtonName(shortcut);
      logger.Debug("CreateDestinationShortcutButton buttonName = " + buttonName);
      string buttonText = shortcut.DisplayValue;

      Bitmap buttonImage = GetImageBasedOnIconType(shortcut.IconType);

      return ButtonFactory.Instance.CreateDestinationShortcutButton(buttonName, buttonImage, buttonText, shortcut);
    }

    /// <summary>
    /// The first matching type check wins. A type that matches none gets no prefix, so its name is
    /// the display value alone, and two shortcuts of the same type and display value get the same
    /// name.
    /// </summary>
    private static string GetUniqueButtonName(Shortcut shortcut) {
      string shortcutTypePrefix = "";

      if (shortcut is GlobalShortcut) {
        shortcutTypePrefix = GlobalShortcutPrefix;
      } else if (shortcut is PersonalShortcut) {
        shortcutTypePrefix = PersonalShortcutPrefix;
      } else if (shortcut is GroupShortcut) {
        shortcutTypePrefix = GroupShortcutPrefix;
      } else if (shortcut is CoversheetShortcut) {
        shortcutTypePrefix = CoversheetButtonPrefix;
      } else if (shortcut is SendToMeShortcut) {
        shortcutTypePrefix = SendToMeShortcutPrefix;
      } else if (shortcut is SendToInboxShortcut) {
        shortcutTypePrefix = KdeInboxShortcutPrefix;
      }
      return shortcutTypePrefix + shortcut.DisplayValue;
    }

    /// <summary>
    /// Send-to-me and send-to-inbox share one image, and coversheet has its own. Any other icon
    /// type falls back to the generic image.
    /// </summary>
    private static Bitmap GetImageBasedOnIconType(Shortcut.ShortcutIconType iconType) {
      Bitmap buttonImage;
      switch (iconType) {
        case Shortcut.ShortcutIconType.COVERSHEET:
          buttonImage = Resources.coversheet_color_trans;
          break;
        case Shortcut.ShortcutIconType.SEND_TO_ME:
        case Shortcut.ShortcutIconType.SEND_TO_INBOX:
          buttonImage = Resources.sendtome_color_trans;
          break;
        default:
          buttonImage = Resources.generic_color_trans;
         break;
      }
      return buttonImage;
    }
  }
}
