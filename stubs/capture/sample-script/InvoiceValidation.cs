// The document validation script of the capture stand-in's sample install (batch class Invoices,
// document class Invoice). It is also the example of the validation library (006) for script writers:
// a dynamic value list, a read-only field, the calling context and the current user.
using System.Text.RegularExpressions;
using Galtarix.AscentCapture.Scripting;
using Galtarix.AscentCaptureModule;
using Galtarix.VelmeNix.KFSValidation;

namespace Galtarix.Samples
{
    public class InvoiceValidation : DocumentValidationScript
    {
        [IndexFieldVariable("InvoiceNo")]
        [KFSIndexField(true, false)]
        private IndexField InvoiceNo;

        [IndexFieldVariable("Dept")]
        [KFSIndexField(true, false)]
        private IndexField Dept;

        public InvoiceValidation()
        {
            DocumentPreProcessing += OnDocumentPreProcessing;
            FieldPostProcessing += OnFieldPostProcessing;
            DocumentPostProcessing += OnDocumentPostProcessing;
        }

        // Dept is a closed list of AP and AR; on a scanner panel it is set from the invoice number only.
        private void OnDocumentPreProcessing(object sender, PreDocumentEventArgs e)
        {
            KFSFieldUtil.CreateDynamicValueList(Dept, new[] { "AP", "AR" }, true);
            if (ValidationContext.GetCurrentContext(e.Document) == CallingContext.GaltarixFrontOfficeServerDevice)
            {
                KFSFieldUtil.SetReadOnly(Dept, true);
            }
        }

        // Invoice numbers starting with 9 are receivables, so Dept becomes AR.
        private void OnFieldPostProcessing(object sender, PostFieldEventArgs e)
        {
            if (e.Field.Name == "InvoiceNo")
            {
                CheckInvoiceNo(e.Value);
                if (e.Value.StartsWith("9"))
                {
                    string receivables = "AR";
                    Dept.set_Value(ref receivables);
                }
            }
        }

        private void OnDocumentPostProcessing(object sender, PostDocumentEventArgs e)
        {
            CheckInvoiceNo(InvoiceNo.get_Value());
            if (string.IsNullOrEmpty(Dept.get_Value()))
            {
                throw new ValidationErrorException("Dept required", Dept);
            }
        }

        // Six digits; numbers starting with 0 are kept for the admin user.
        private void CheckInvoiceNo(string value)
        {
            if (!Regex.IsMatch(value ?? "", "^[0-9]{6}$"))
            {
                throw new ValidationErrorException("InvoiceNo must have 6 digits", InvoiceNo);
            }
            if (value.StartsWith("0") && KFSFieldUtil.GetCurrentUser(InvoiceNo.Document) != "admin")
            {
                throw new ValidationErrorException("Invoice numbers starting with 0 are kept for admin", InvoiceNo);
            }
        }
    }
}
