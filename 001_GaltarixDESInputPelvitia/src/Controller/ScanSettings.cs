/*
 * Builds the scanner SDK's batch settings object in three layers: fixed defaults, then values from
 * the shared application configuration, then, in the shortcut overload, per-shortcut colour mode
 * and DPI overrides. Both public entry points call GetDefaultScanSettings before SetScanSettings,
 * because every setter writes into the static scanBatchSettings and its ScanParam, and only
 * GetDefaultScanSettings creates them. Each call builds a fresh object and returns it. The static
 * field therefore holds only the most recent result, and an object returned earlier keeps its
 * values. The shortcut overload keeps the configuration value for anything the shortcut does not
 * name.
 */
using System;
using System.Collections.Generic;
using fi6000NS.SDK.Export;
using fi6000NS.SDK.Scanning;
using Galtarix.DES.Input.Common;
using Galtarix.DES.Input.Common.Model.Shortcut;
using log4net;

namespace Galtarix.DES.Input.Pelvitia.Controller
{
    public class ScanSettings
    {
        /// <summary>
        /// Working object shared by all private setters and replaced on each public call, so the
        /// setters must only run after GetDefaultScanSettings has assigned it.
        /// </summary>
        private static ScanBatchSetting scanBatchSettings;
        private static readonly ILog logger = LogManager.GetLogger(typeof(ScanSettings));
            
        /// <summary>
        /// Returns defaults overlaid with the application configuration only; the
        /// PelvitiaApplicationResources constructor calls this overload when its singleton is
        /// built.
        /// </summary>
        public static ScanBatchSetting GetScanBatchSettings()
        {
            logger.Debug("GetScanBatchSettings() called");

            //Get default scan batch settings
            GetDefaultScanSettings();

            //Set scan setting
            SetScanSettings();

            //Return scanner settings
            return scanBatchSettings;
        }

        /// <summary>
        /// Applies the same base layers as the parameterless overload, then walks the shortcut's
        /// settings in list order, so if a name appears twice the later entry wins. Names other
        /// than ColorMode and DDPIH are logged and otherwise ignored.
        /// </summary>
        public static ScanBatchSetting GetScanBatchSettings(Shortcut shortcut)
        {
            logger.Debug("GetScanBatchSettings(Shortcut) called");

            //Get default scan batch settings
            GetDefaultScanSettings();

            //Set scan setting
            SetScanSettings();

            //Get settings for this shortcut
            IList<ScanSettingVO> settings = ApplicationResources.Instance.GetScanSettings(shortcut);
            logger.Debug("Shortcut " + shortcut.ShortcutName + " contains " + settings.Count + " settings.");

            //Set scan batch style settings
            foreach(ScanSettingVO setting in settings) {

                logger.Debug("Setting name: " + setting.Name + " \tvalue: " + setting.Value);

                // ColorMode also chooses the file type: bitonal output is written as TIFF, while
                // grayscale and colour use JPEG, overriding any file type the configuration set.
                // Any value other than the two codes checked falls through to colour.
                if ("ColorMode".Equals(setting.Name)) {
                    //Binary
                    if ("3".Equals(setting.Value)) {
                        logger.Debug("Configuring bitonal");
                        scanBatchSettings.ScanParam.FileType = FileType.TIFF;
                        scanBatchSettings.ScanParam.PixelType = PixelType.Binary;
                    //Grayscale
                    } else if ("2".Equals(setting.Value)) {
                        logger.Debug("Configuring grayscale");
                        scanBatchSettings.ScanParam.FileType = FileType.JPEG;
                        scanBatchSettings.ScanParam.PixelType = PixelType.Grayscale;
                    //Color
                    } else {
                        logger.Debug("Configuring color");
                        scanBatchSettings.ScanParam.FileType = FileType.JPEG;
                        scanBatchSettings.ScanParam.PixelType = PixelType.Color;
                    }
                } else if ("DDPIH".Equals(setting.Name) && setting.Value.Length > 0) {
                    int dpi = Convert.ToInt32(setting.Value);
                    // DPI is bucketed into the SDK's four resolution levels, for example 150 gives
                    // Normal, 180 gives Better and 240 gives Best.
                    if (dpi <= 150) {
                        logger.Debug("Configuring normal resolution");
                        scanBatchSettings.ScanParam.Resolution = Resolution.Normal;
                    } else if (dpi <= 200) {
                        logger.Debug("Configuring better resolution");
                        scanBatchSettings.ScanParam.Resolution = Resolution.Better;
                    } else if (dpi <= 300 || scanBatchSettings.ScanParam.PaperSize.Equals(PaperSize.AutoSize) || scanBatchSettings.ScanParam.PaperSize.Equals(PaperSize.Custom)) {
                        logger.Debug("Configuring best resolution");
                        scanBatchSettings.ScanParam.Resolution = Resolution.Best;
                    } else {
                        logger.Debug("Configuring excellent resolution");
                        scanBatchSettings.ScanParam.Resolution = Resolution.Excellent;
                    }
                }
            }
            return scanBatchSettings;
        }

        /// <summary>
        /// Creates a new settings object with preview on, colour JPEG, duplex feeding, and auto
        /// rotation and blank page skip off. It also attaches empty scan area, PDF password and
        /// searchable PDF objects, so these sub-objects are non-null even when the configuration
        /// never replaces them.
        /// </summary>
        private static void GetDefaultScanSettings() {
            scanBatchSettings = new ScanBatchSetting();

            //Set preview
            scanBatchSettings.Preview = true;

            //Set setting by
            scanBatchSettings.SettingBy = ScanSettingBy.DriverUI;

            //Set scan batch param
            ScanParam scanParam = new ScanParam();

            //Set pixel type
            scanParam.PixelType = PixelType.Color;

            //Set file type
            scanParam.FileType = FileType.JPEG;
            scanParam.PaperSupply = PaperSupply.Duplex;

            //Set auto rotate
            scanParam.AutoRotation = false;

            //Set blank page skip
            scanParam.BlankPageSkip = false;

            //Set into batch
            scanBatchSettings.ScanParam = scanParam;

            //Set scan area
            ScanArea scanArea = new ScanArea();
            scanBatchSettings.ScanParam.ScanArea = scanArea;

            //Set password
            PDFPassword password = new PDFPassword();
            scanBatchSettings.ScanParam.PDFPassword = password;

            //Set searchable pdf
            SearchablePDFSetting searchablePDFSetting = new SearchablePDFSetting();
            scanBatchSettings.ScanParam.SearchablePDFSetting = searchablePDFSetting;
        }

        /// <summary>
        /// Overlays the application configuration onto the defaults. String-valued options are
        /// applied only when non-null, keeping the default otherwise. Preview, multifeed detection,
        /// brightness, contrast, blank page skip, auto rotation and the PDF password flag are
        /// written on every call.
        /// </summary>
        private static void SetScanSettings()
        {
            SetScanSetting_Preview(ApplicationResources.Instance.Scanbatchsetting_Preview);
            if (ApplicationResources.Instance.Scanbatchsetting_Scanparam_Pixeltype != null)
            {
                SetScanParam_PixelType(ApplicationResources.Instance.Scanbatchsetting_Scanparam_Pixeltype);
            }
            if (ApplicationResources.Instance.Scanbatchsetting_Scanparam_Resolution != null)
            {
                SetScanParam_Resolution(ApplicationResources.Instance.Scanbatchsetting_Scanparam_Resolution);
            }
            if (ApplicationResources.Instance.Scanbatchsetting_Scanparam_Papersize != null)
            {
                SetScanParam_PaperSize(ApplicationResources.Instance.Scanbatchsetting_Scanparam_Papersize);
            }
            // The configured scan area replaces the default only when width and height are both
            // non-zero; a zero in either keeps the empty default ScanArea.
            if (0.0f != ApplicationResources.Instance.Scanbatchsetting_Scanparam_Scanarea_Width && 0.0f != ApplicationResources.Instance.Scanbatchsetting_Scanparam_Scanarea_Height)
            {
                SetScanParam_ScanArea(ApplicationResources.Instance.Scanbatchsetting_Scanparam_Scanarea_Width, ApplicationResources.Instance.Scanbatchsetting_Scanparam_Scanarea_Height);
            }
            SetScanParam_MultifeedDetection(ApplicationResources.Instance.Scanbatchsetting_Scanparam_Multifeeddetection);
            SetScanParam_Brightness(ApplicationResources.Instance.Scanbatchsetting_Scanparam_Brightness);
            SetScanParam_Contrast(ApplicationResources.Instance.Scanbatchsetting_Scanparam_Contrast);
            if (ApplicationResources.Instance.Scanbatchsetting_Scanparam_Papersupply != null)
            {
                SetScanParam_PaperSupply(ApplicationResources.Instance.Scanbatchsetting_Scanparam_Papersupply);
            }
            if (ApplicationResources.Instance.Scanbatchsetting_Scanparam_Filetype != null)
            {
                SetScanParam_FileType(ApplicationResources.Instance.Scanbatchsetting_Scanparam_Filetype);
            }
            SetScanParam_BlankPageSkip(ApplicationResources.Instance.Scanbatchsetting_Scanparam_Blankpageskip);
            SetScanParam_AutoRotation(ApplicationResources.Instance.Scanbatchsetting_Scanparam_Autorotation);
            SetScanParam_PdfPassword(ApplicationResources.Instance.Scanbatchsetting_Scanparam_Pdfpassword_Enable, ApplicationResources.Instance.Scanbatchsetting_Scanparam_Pdfpassword_Password);
            if (ApplicationResources.Instance.Scanbatchsetting_Scanparam_Searchablepdfsetting_Searchablepdf != null)
            {
                int startPage = ApplicationResources.Instance.Scanbatchsetting_Scanparam_Searchablepdfsetting_Startpage;
                int endPage = ApplicationResources.Instance.Scanbatchsetting_Scanparam_Searchablepdfsetting_Endpage;
                // Zero page numbers are filled in before use: start 0 and end 0 become pages 1 to
                // 1, and start 3 with end 0 becomes pages 3 to 3. These bounds only take effect
                // when the mode is Pages.
                if(startPage == 0) { startPage = 1; }
                if (endPage == 0) { endPage = startPage; }
                SetScanParam_SearchablePDFSetting(ApplicationResources.Instance.Scanbatchsetting_Scanparam_Searchablepdfsetting_Searchablepdf, startPage, endPage);
            }
        }

        private static void SetScanSetting_Preview(bool scanSetting_Preview)
        {
            logger.Debug ("SetScanSetting_Preview " + scanSetting_Preview.ToString());
            scanBatchSettings.Preview = scanSetting_Preview;
        }

        /// <summary>
        /// Maps the configured name to a PixelType with case-sensitive String.Equals; an
        /// unrecognised name leaves the current value, colour by default. A shortcut ColorMode can
        /// still override the result later.
        /// </summary>
        private static void SetScanParam_PixelType(String scanParam_PixelType)
        {
            logger.Debug ("SetScanParam_PixelType " + scanParam_PixelType);
            if (scanParam_PixelType.Equals("AutoColor"))
            {
                scanBatchSettings.ScanParam.PixelType = PixelType.AutoColor;
            }
            else if (scanParam_PixelType.Equals("Color"))
            {
                scanBatchSettings.ScanParam.PixelType = PixelType.Color;
            }
            else if (scanParam_PixelType.Equals("Grayscale"))
            {
                scanBatchSettings.ScanParam.PixelType = PixelType.Grayscale;
            }
            else if (scanParam_PixelType.Equals("Binary"))
            {
                scanBatchSettings.ScanParam.PixelType = PixelType.Binary;
            }
        }

        /// <summary>
        /// Maps configured file type names, with the text MTIFF selecting FileType.MTiff. An
        /// unrecognised name leaves the current value, and the shortcut ColorMode branch can still
        /// replace it afterwards.
        /// </summary>
        private static void SetScanParam_FileType(String scanParam_FileType)
        {
            logger.Debug ("SetScanParam_FileType " + scanParam_FileType);
            if (scanParam_FileType.Equals("TIFF"))
            {
                scanBatchSettings.ScanParam.FileType = FileType.TIFF;
            }
            else if (scanParam_FileType.Equals("MTIFF"))
            {
                scanBatchSettings.ScanParam.FileType = FileType.MTiff;
            }
            else if (scanParam_FileType.Equals("JPEG"))
            {
                scanBatchSettings.ScanParam.FileType = FileType.JPEG;
            }
            else if (scanParam_FileType.Equals("PDF"))
            {
                scanBatchSettings.ScanParam.FileType = FileType.PDF;
            }
        }

        /// <summary>
        /// Only the texts Duplex and ForeSide are recognised, the latter selecting
        /// PaperSupply.FrontSide; anything else keeps the duplex default.
        /// </summary>
        private static void SetScanParam_PaperSupply(String scanParam_PaperSupply)
        {
            logger.Debug ("SetScanParam_PaperSupply " + scanParam_PaperSupply);
            if (scanParam_PaperSupply.Equals("Duplex"))
            {
                scanBatchSettings.ScanParam.PaperSupply = PaperSupply.Duplex;
            }
            else if (scanParam_PaperSupply.Equals("ForeSide"))
            {
                scanBatchSettings.ScanParam.PaperSupply = PaperSupply.FrontSide;
            }
        }

        private static void SetScanParam_AutoRotation(bool scanParam_AutoRotation)
        {
            logger.Debug ("SetScanParam_AutoRotation " + scanParam_AutoRotation.ToString());
            scanBatchSettings.ScanParam.AutoRotation = scanParam_AutoRotation;
        }

        private static void SetScanParam_BlankPageSkip(bool scanParam_BlankPageSkip)
        {
            logger.Debug ("SetScanParam_BlankPageSkip " + scanParam_BlankPageSkip.ToString());
            scanBatchSettings.ScanParam.BlankPageSkip = scanParam_BlankPageSkip;
        }

        /// <summary>
        /// Resolution names map one to one onto the enum; an unrecognised name leaves the
        /// resolution as it was. A shortcut DDPIH value overrides whatever is set here.
        /// </summary>
        private static void SetScanParam_Resolution(String prop)
        {
            logger.Debug ("SetScanParam_Resolution " + prop);
            if (prop.Equals("Normal"))
            {
                scanBatchSettings.ScanParam.Resolution = Resolution.Normal;
            }
            else if (prop.Equals("Better"))
            {
                scanBatchSettings.ScanParam.Resolution = Resolution.Better;
            }
            else if (prop.Equals("Best"))
            {
                scanBatchSettings.ScanParam.Resolution = Resolution.Best;
            }
            else if (prop.Equals("Excellent"))
            {
                scanBatchSettings.ScanParam.Resolution = Resolution.Excellent;
            }
        }

        /// <summary>
        /// The configured text Executive maps to PaperSize.Exec, and the other names match their
        /// enum members. The size chosen here also decides the DDPIH rule above 300 DPI.
        /// </summary>
        private static void SetScanParam_PaperSize(String prop)
        {
            logger.Debug ("SetScanParam_PaperSize " + prop);
            if (prop.Equals("AutoSize"))
            {
                scanBatchSettings.ScanParam.PaperSize = PaperSize.AutoSize;
            }
            else if (prop.Equals("A4"))
            {
                scanBatchSettings.ScanParam.PaperSize = PaperSize.A4;
            }
            else if (prop.Equals("A5"))
            {
                scanBatchSettings.ScanParam.PaperSize = PaperSize.A5;
            }
            else if (prop.Equals("A6"))
            {
                scanBatchSettings.ScanParam.PaperSize = PaperSize.A6;
            }
            else if (prop.Equals("B5"))
            {
                scanBatchSettings.ScanParam.PaperSize = PaperSize.B5;
            }
            else if (prop.Equals("B6"))
            {
                scanBatchSettings.ScanParam.PaperSize = PaperSize.B6;
            }
            else if (prop.Equals("BusinessCard"))
            {
                scanBatchSettings.ScanParam.PaperSize = PaperSize.BusinessCard;
            }
            else if (prop.Equals("Custom"))
            {
                scanBatchSettings.ScanParam.PaperSize = PaperSize.Custom;
            }
            else if (prop.Equals("Executive"))
            {
                scanBatchSettings.ScanParam.PaperSize = PaperSize.Exec;
            }
            else if (prop.Equals("Legal"))
            {
                scanBatchSettings.ScanParam.PaperSize = PaperSize.Legal;
            }
            else if (prop.Equals("Letter"))
            {
                scanBatchSettings.ScanParam.PaperSize = PaperSize.Letter;
            }
            else if (prop.Equals("PostCard"))
            {
                scanBatchSettings.ScanParam.PaperSize = PaperSize.PostCard;
            }
        }

        /// <summary>
        /// Replaces the default area with a new ScanArea that carries only width and height;
        /// SetScanSettings calls this only when both are non-zero.
        /// </summary>
        private static void SetScanParam_ScanArea(Single width, Single height)
        {
            logger.Debug ("SetScanParam_ScanArea " + width.ToString() + "," + height.ToString());
            scanBatchSettings.ScanParam.ScanArea = new ScanArea();
            scanBatchSettings.ScanParam.ScanArea.Width = width;
            scanBatchSettings.ScanParam.ScanArea.Height = height;
        }

        private static void SetScanParam_MultifeedDetection(bool prop)
        {
            logger.Debug ("SetScanParam_MultifeedDetection " + prop.ToString());
            scanBatchSettings.ScanParam.MultifeedDetection = prop;
        }

        private static void SetScanParam_Brightness(Int16 prop)
        {
            logger.Debug ("SetScanParam_Brightness " + prop.ToString());
            scanBatchSettings.ScanParam.Brightness = prop;
        }

        private static void SetScanParam_Contrast(Int16 prop)
        {
            logger.Debug ("SetScanParam_Contrast " + prop.ToString());
            scanBatchSettings.ScanParam.Contrast = prop;
        }

        /// <summary>
        /// When disabled, the empty PDFPassword from GetDefaultScanSettings is kept. When enabled,
        /// a new one carries the configured password, and only the flag is logged.
        /// </summary>
        private static void SetScanParam_PdfPassword(bool enable, String password)
        {
            logger.Debug ("SetScanParam_PdfPassword " + enable);
            if (enable == true)
            {
                scanBatchSettings.ScanParam.PDFPassword = new PDFPassword();
                scanBatchSettings.ScanParam.PDFPassword.Enable = true;
                scanBatchSettings.ScanParam.PDFPassword.Password = password;
            }
        }

        /// <summary>
        /// Always installs a fresh SearchablePDFSetting before mapping, so an unrecognised mode
        /// leaves that new object's own defaults. Start and end pages are copied only for the Pages
        /// mode.
        /// </summary>
        private static void SetScanParam_SearchablePDFSetting(String searchablePDF, int startPage, int endPage)
        {
            logger.Debug ("SetScanParam_SearchablePDFSetting " + searchablePDF + " " + startPage + " " + endPage);
            scanBatchSettings.ScanParam.SearchablePDFSetting = new SearchablePDFSetting();
            if (searchablePDF.Equals("None"))
            {
                scanBatchSettings.ScanParam.SearchablePDFSetting.SearchablePDF = SearchablePDF.None;
            }
            else if (searchablePDF.Equals("TopPage"))
            {
                scanBatchSettings.ScanParam.SearchablePDFSetting.SearchablePDF = SearchablePDF.TopPage;
            }
            else if (searchablePDF.Equals("AllPages"))
            {
                scanBatchSettings.ScanParam.SearchablePDFSetting.SearchablePDF = SearchablePDF.AllPages;
            }
            else if (searchablePDF.Equals("Pages"))
            {
                scanBatchSettings.ScanParam.SearchablePDFSetting.SearchablePDF = SearchablePDF.Pages;
                scanBatchSettings.ScanParam.SearchablePDFSetting.StartPage = startPage;
                scanBatchSettings.ScanParam.SearchablePDFSetting.EndPage = endPage;
            }
        }
    }
}
