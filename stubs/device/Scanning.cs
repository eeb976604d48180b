// Stand-in for the scanner device's SDK (fi6000NS.SDK.Scanning): the scan parameters a plug-in hands
// to IExporterHost.ScanBatch. Only the members the DES plug-in (001) sets.
using System;

namespace fi6000NS.SDK.Scanning
{
    public enum PixelType { AutoColor, Color, Grayscale, Binary }
    public enum FileType { TIFF, MTiff, JPEG, PDF }
    public enum PaperSupply { Duplex, FrontSide }
    public enum Resolution { Normal, Better, Best, Excellent }
    public enum PaperSize { AutoSize, A4, A5, A6, B5, B6, BusinessCard, Custom, Exec, Legal, Letter, PostCard }
    public enum Compression { None }
    public enum SearchablePDF { None, TopPage, AllPages, Pages }

    public class ScanArea { public float Width; public float Height; }

    public class PDFPassword { public bool Enable; public string Password; }

    public class SearchablePDFSetting { public SearchablePDF SearchablePDF; public int StartPage; public int EndPage; }

    public class ScanParam
    {
        public PixelType PixelType;
        public FileType FileType;
        public PaperSupply PaperSupply;
        public Resolution Resolution;
        public PaperSize PaperSize;
        public Compression Compression;
        public bool AutoRotation;
        public bool BlankPageSkip;
        public bool MultifeedDetection;
        public Int16 Brightness;
        public Int16 Contrast;
        public ScanArea ScanArea;
        public PDFPassword PDFPassword;
        public SearchablePDFSetting SearchablePDFSetting;
    }
}
