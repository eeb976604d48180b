/*
 * Holds the string keys used to look up localized UI text, grouped by where the text appears:
 * common buttons, dialogs, errors, destination button names and the home screen. Each value is a
 * lowercase key with underscores, and a resource lookup must match the key string, not the
 * constant's name. Because these are const, their values are copied into calling code at build
 * time, so changing one means rebuilding those callers as well as editing the matching resource
 * entry.
 */
using System;
using System.Linq;

namespace Galtarix.DES.Input.Pelvitia.Util {
  /// <summary>
  /// Contains the message keys for message localization.
  /// </summary>
  public sealed class MessageConstants {

    // <summary>
    // Common button constants
    // </summary>
    public const string COMMON_BUTTON_HELP_NAME = "common_button_buttonName_help";
    /// <summary>
    /// The values for button keys carry a buttonName segment, which sets them apart from title and
    /// message keys in the same area.
    /// </summary>
    public const string COMMON_BUTTON_OK_NAME = "common_button_buttonName_ok";
    public const string COMMON_BUTTON_CLOSE_NAME = "common_button_buttonName_close";
    public const string COMMON_BUTTON_CANCEL_NAME = "common_button_buttonName_cancel";
    public const string COMMON_BUTTON_RESET_NAME = "common_button_buttonName_reset";
    public const string COMMON_BUTTON_SCAN_NAME = "common_button_buttonName_scan";

    // Message boxes
    public const string DIALOG_TITLE_ERROR = "dialog_title_error";

    /// <summary>
    /// Low-storage and server-operation text comes as title and message pairs, and a caller needs
    /// both keys to fill one dialog.
    /// </summary>
    public const string DIALOG_TITLE_LOW_STORAGE_ERROR = "dialog_title_low_storage_error";
    public const string DIALOG_MESSAGE_LOW_STORAGE_ERROR = "dialog_message_low_storage_error";

    /// <summary>
    /// The warning and error titles are separate keys, so each severity can be worded on its own.
    /// </summary>
    public const string DIALOG_TITLE_SERVER_UNREACHABLE_WARNING = "dialog_title_server_unreachable_warning";
    public const string DIALOG_TITLE_SERVER_UNREACHABLE_ERROR = "dialog_title_server_unreachable_error";
    public const string DIALOG_MESSAGE_SERVER_UNREACHABLE_WARNING = "dialog_message_server_unreachable_warning";

    public const string DIALOG_TITLE_SERVER_OPERATION_ERROR = "dialog_title_server_operation_error";
    public const string DIALOG_MESSAGE_SERVER_OPERATION_ERROR = "dialog_message_server_operation_error";
    /// <summary>
    /// Although it sits with the server-operation keys, this one is for failing to reach the server
    /// while index fields are being loaded.
    /// </summary>
    public const string DIALOG_MESSAGE_SERVER_UNREACHABLE_INDEX_FIELDS_ERROR = "dialog_message_server_unreachable_index_fields_error";

    //Index Fields Related
    public const string DIALOG_TITLE_INDEX_FIELDS_ERROR = "dialog_title_index_fields_error";
    /// <summary>
    /// Index-field, no-original and scanner-not-ready errors each follow the same title and message
    /// pairing.
    /// </summary>
    public const string DIALOG_MESSAGE_INDEX_FIELDS_ERROR = "dialog_message_index_fields_error";

    //No Original Error
    public const string DIALOG_TITLE_NO_ORIGINAL_ERROR = "dialog_title_no_original_error";
    public const string DIALOG_MESSAGE_NO_ORIGINAL_ERROR = "dialog_message_no_original_error";

    // Scanner Related
    public const string DIALOG_TITLE_SCANNER_NOT_READY_ERROR = "dialog_title_scanner_not_ready_error";
    public const string DIALOG_MESSAGE_SCANNER_NOT_READY_ERROR = "dialog_message_scanner_not_ready_error";

    // Edit Index Fields Dialog
    public const string DIALOG_TITLE_EDIT_INDEX_FIELDS = "dialog_title_edit_index_fields";
    /// <summary>
    /// The required and optional labels are separate keys so each field can show its own status.
    /// The missing-fields key is the error text for this same dialog.
    /// </summary>
    public const string DIALOG_ERROR_MISSING_REQUIRED_FIELDS = "dialog_error_missing_required_fields";
    public const string DIALOG_LABEL_FIELD_OPTIONAL = "dialog_label_field_optional";
    public const string DIALOG_LABEL_FIELD_REQUIRED = "dialog_label_field_required";

    // Index Field Keyboard Dialog
    public const string DIALOG_INDEXFIELD_KEYBOARD_TITLE = "dialog_indexfield_keyboard_title";

    // ScanInProgress Dialog
    public const string DIALOG_SCANINPROGRESS_TITLE = "dialog_scaninprogress_title";
    /// <summary>
    /// The constant names leave out the label segment the values contain; this one maps to a key
    /// ending in label_scanprogress.
    /// </summary>
    public const string DIALOG_SCANINPROGRESS_SCANPROGRESS_LABEL = "dialog_scaninprogress_label_scanprogress";
    public const string DIALOG_SCANINPROGRESS_CURRENTPAGE_LABEL = "dialog_scanninprogress_label_currentpage"; 
    public const string DIALOG_SCANINPROGRESS_TOTALPAGE_LABEL = "dialog_scanninprogress_label_totalpage";

    // ScanComplete Dialog
    public const string DIALOG_SCANCOMPLETE_TITLE = "dialog_scancomplete_title";
    /// <summary>
    /// There is one key for each choice offered in this dialog, plus two separate page-count keys.
    /// </summary>
    public const string DIALOG_SCANCOMPLETE_OPTION_FINISHJOB = "dialog_scancomplete_option_finishjob";
    public const string DIALOG_SCANCOMPLETE_OPTION_NEWJOB = "dialog_scancomplete_option_newjob";
    public const string DIALOG_SCANCOMPLETE_OPTION_ADDMOREPAGES = "dialog_scancomplete_option_addmorepages";
    public const string DIALOG_SCANCOMPLETE_OPTION_CANCEL = "dialog_scancomplete_option_cancel";
    public const string DIALOG_SCANCOMPLETE_TOTALPAGECOUNT = "dialog_scancomplete_totalpagecount";
    public const string DIALOG_SCANCOMPLETE_BATCHPAGECOUNT = "dialog_scancomplete_batchpagecount";

    // Log on
    public const string DIALOG_LOGON_TITLE = "dialog_logon_title";
    public const string DIALOG_LOGON_DESCRIPTION = "dialog_logon_description";
    /// <summary>
    /// The constant name says LOGGING_ON but the key says inprogress, so a new resource entry must
    /// use the value.
    /// </summary>
    public const string DIALOG_LOGON_LOGGING_ON_DESCRIPTION = "dialog_logon_inprogress_description";
    /// <summary>
    /// The label and the on-screen keyboard for the same field use distinct keys, and each value
    /// ends in buttonName.
    /// </summary>
    public const string DIALOG_LOGON_LABEL_USERNAME_NAME = "dialog_logon_label_username_buttonName";
    public const string DIALOG_LOGON_KEYBOARD_USERNAME_NAME = "dialog_logon_keyboard_username_buttonName";
    public const string DIALOG_LOGON_LABEL_PASSWORD_NAME = "dialog_logon_label_password_buttonName";
    public const string DIALOG_LOGON_KEYBOARD_PASSWORD_NAME = "dialog_logon_keyboard_password_buttonName";
    /// <summary>
    /// These MSG constants map to keys that contain a label segment, not just msg.
    /// </summary>
    public const string DIALOG_LOGON_MSG_FAILURE = "dialog_logon_label_msg_failure";
    public const string DIALOG_LOGON_MSG_REQUIRED = "dialog_logon_label_msg_required";

    // Authentication MFP
    public const string DIALOG_AUTHENTICATION_LABEL_SELECT_OR_LOOKUP_NAME = "dialog_authentication_label_selectorlookup_buttonName";
    /// <summary>
    /// The authentication keys follow the same buttonName pattern as the logon keys.
    /// </summary>
    public const string DIALOG_AUTHENTICATION_LABEL_RECENTUSERS_NAME = "dialog_authentication_label_recentusers_buttonName";
    public const string DIALOG_AUTHENTICATION_BUTTON_LOOKUP_NAME = "dialog_authentication_button_lookup_buttonName";

    // Select User 
    public const string DIALOG_SELECTUSER_TITLE = "dialog_selectuser_title";
    /// <summary>
    /// The select-user keys mirror the logon layout: title, description, username label and
    /// keyboard, and failure and required messages.
    /// </summary>
    public const string DIALOG_SELECTUSER_DESCRIPTION = "dialog_selectuser_description";
    public const string DIALOG_SELECTUSER_LABEL_USERNAME_NAME = "dialog_selectuser_label_username_buttonName";
    public const string DIALOG_SELECTUSER_KEYBOARD_USERNAME_NAME = "dialog_selectuser_keyboard_username_buttonName";
    public const string DIALOG_SELECTUSER_LABEL_MSG_FAILURE = "dialog_selectuser_label_msg_failure";
    public const string DIALOG_SELECTUSER_LABEL_MSG_REQUIRED = "dialog_selectuser_label_msg_required";
    
    // User Lookup
    public const string DIALOG_USERLOOKUP_TITLE = "dialog_userlookup_title";

    // Errors
    public const string ERROR_SERVER_CONNECTION = "error_server_connection";
    /// <summary>
    /// LicenseCheck.GetDeviceConnectionErrorMessage returns these three keys as its startup
    /// message. It returns ERROR_NO_DEVICE_LICENSE when the device is not licensed,
    /// ERROR_SERVER_CONNECTION when a ServerOperationException has a message, and
    /// ERROR_SERVER_GENERAL when its message is null.
    /// </summary>
    public const string ERROR_SERVER_GENERAL = "error_server_general";
    public const string ERROR_NO_DEVICE_LICENSE = "error_no_device_license";
    /// <summary>
    /// The value spells indexfields as one word, unlike the constant name.
    /// </summary>
    public const string ERROR_SERVER_CANNOT_GET_INDEX_FIELDS = "error_server_cannot_get_indexfields";
    public const string ERROR_LOGON_SERVER_OPERATION_EXCEPTION = "error_logon_server_operation_exception";
    public const string ERROR_VALIDATE_USER_SERVER_OPERATION_EXCEPTION = "error_validate_user_server_operation_exception";
    public const string ERROR_SERVER_CANNOT_GET_SCAN_SETTINGS = "error_server_cannot_get_scan_settings";
    
    // Destination Shortcut Button Names
    public const string NAME_DESTINATION_TYPE_COVERSHEET = "buttonName_destinationtype_coversheet";
    /// <summary>
    /// Here buttonName comes first in the value, not in the middle as in the common button keys.
    /// </summary>
    public const string NAME_DESTINATION_TYPE_SENDTOME = "buttonName_destinationtype_sendtome";
    
    // HomeScreenPresenter
    public const string HOME_SCREEN_TITLE = "screen_home_title";
    /// <summary>
    /// The logged-on and logged-off descriptions are separate keys, so the home screen text can
    /// differ by logon state.
    /// </summary>
    public const string HOME_SCREEN_DESC_LOGGED_ON = "screen_home_desc_loggedon";
    public const string HOME_SCREEN_DESC_LOGGED_OFF = "screen_home_desc_loggedoff";
    public const string HOME_SCREEN_LABEL_MSG_MESSAGE = "screen_home_label_msg_message";
    /// <summary>
    /// There is one message key for each scan outcome: fail, success and cancel.
    /// </summary>
    public const string HOME_SCREEN_LABEL_MSG_SCANFAIL = "screen_home_label_msg_scanfail";
    public const string HOME_SCREEN_LABEL_MSG_SCANSUCCESS = "screen_home_label_msg_scansuccess";
    public const string HOME_SCREEN_LABEL_MSG_CANCEL = "screen_home_label_msg_scancancel";
    public const string HOME_SCREEN_BUTTON_RETRY_NAME = "screen_home_button_retry_buttonName";
    /// <summary>
    /// The authenticated and not-authenticated labels pair with the logoff and logon button keys
    /// that follow.
    /// </summary>
    public const string HOME_SCREEN_LABEL_AUTHENTICATED = "screen_home_label_authenticated";
    public const string HOME_SCREEN_LABEL_NOT_AUTHENTICATED = "screen_home_label_notauthenticated";
    public const string HOME_SCREEN_BUTTON_LOGOFF = "screen_home_button_logoff_buttonName";
    public const string HOME_SCREEN_BUTTON_LOGON = "screen_home_button_logon_buttonName";
    public const string HOME_SCREEN_LABEL_SCANSTATUS = "screen_home_label_scanstatus";
    /// <summary>
    /// These keys match the names of the PelvitiaClientUIText members that
    /// DestinationShortcutButtonUtil reads for the default shortcut labels.
    /// </summary>
    public const string HOME_SCREEN_LABEL_DESTINATION_COVERSHEET = "screen_home_label_destination_coversheet";
    public const string HOME_SCREEN_LABEL_DESTINATION_LOGON = "screen_home_label_destination_logon";
    public const string HOME_SCREEN_LABEL_DESTINATION_SENDTOME = "screen_home_label_destination_sendtome";
  }
}
