/*
 * Exercises the validation manager that the shared sample server exposes, driving it through the
 * script named by the first form type's ValidationAssemblyPath. Each test calls Init with a
 * session name before it passes that same name to the field, form or field-list call. A name that
 * was never initialized fails with InstanceNotInitialized. Results are flattened into strings so
 * that whole lists of values, flags and error texts are compared in one assertion.
 */
using System.Linq;
using Galtarix.IKFSLib.Validation;
using Galtarix.VelmeNix.Validation;
using Xunit;

namespace Galtarix.Tests.Server
{
    /// <summary>Validation through the sample install's script (stubs/capture/sample-script).</summary>
    public class ValidationTests
    {
        private static IKFSValidationManager Validation
        {
            get { return ServerSample.Kfs.ValidationManager; }
        }

        private static string Script
        {
            // The script path comes from the first form type the manager returns, so the sample
            // install must define at least one form type. Every read of Script looks it up again.
            get { return ServerSample.Kfs.FormTypeManager.RetrieveAllFormTypes()[0].ValidationAssemblyPath; }
        }

        [Fact]
        public void Fields_to_validate_carry_the_values_and_flags_after_the_scripts_preprocessing()
        {
            // The session name "fields" given here must match the one passed to
            // GetFieldsToValidate below, or that call has no initialized session to use.
            Validation.Init(Script, 1, "fields", "jdoe", "en-US");
            IKFSFormValidationContext context = Validation.CreateFormValidationContext();
            context.AddNewIndexField("InvoiceNo", "123456");
            context.AddNewIndexField("Dept", "AP");
            // Each expected string is Name=Value, then IsValidated, IsReadOnly, IsSelectOnly and
            // the count of suggested values. After the script's preprocessing, Dept is select-only
            // with two suggestions, while InvoiceNo has none.
            Assert.Equal(new[] { "InvoiceNo=123456 True False False 0", "Dept=AP True False True 2" },
                Validation.GetFieldsToValidate(context, Script, "fields").Select(i => i.Name + "=" + i.Value + " " + i.IsValidated + " " + i.IsReadOnly + " " + i.IsSelectOnly + " " + i.SuggestedValues.Count));
        }

        [Fact]
        public void Validating_a_field_gives_the_scripts_error_or_the_fields_it_changed()
        {
            Validation.Init(Script, 1, "field", "jdoe", "en-US");
            IKFSFieldValidationInput input = Validation.CreateFieldValidationInput();
            input.AddNewIndexField("InvoiceNo", "12345");
            input.AddNewIndexField("Dept", "AP");
            input.CurrentIndexFieldName = "InvoiceNo";
            // With five digits, InvoiceNo is rejected, and only the current field comes back,
            // carrying the script's own message.
            Assert.Equal(new[] { "InvoiceNo=12345 False InvoiceNo must have 6 digits" }, Results(Validation.ValidateField(input, Script, "field")));

            // This edits the value inside the same input object. The next call then sees six
            // digits and returns both fields, with Dept changed from AP to AR by the script.
            input.IndexFields[0].Value = "912345";
            Assert.Equal(new[] { "InvoiceNo=912345 True ", "Dept=AR True " }, Results(Validation.ValidateField(input, Script, "field")));

            // A failure outside the script's own errors is still reported on the field.
            IKFSFieldValidationInput noValues = Validation.CreateFieldValidationInput();
            noValues.CurrentIndexFieldName = "InvoiceNo";
            // This input has no index fields, yet the expected value is the one last validated in
            // this session. The failure text is a generic message rather than one of the script's
            // errors.
            Assert.Equal(new[] { "InvoiceNo=912345 False The validation script failed while validating this field." }, Results(Validation.ValidateField(noValues, Script, "field")));
        }

        [Fact]
        public void Validating_the_form_marks_the_field_the_script_rejects()
        {
            Validation.Init(Script, 0, "form", "admin", "en-US");
            IKFSFormValidationInput input = Validation.CreateFormValidationInput();
            input.AddNewIndexField("InvoiceNo", "012345");
            input.AddNewIndexField("Dept", "");
            // The empty Dept is rejected with the script's message, while InvoiceNo, with its
            // leading zero, passes.
            Assert.Equal(new[] { "InvoiceNo=012345 True ", "Dept= False Dept required" },
                Validation.ValidateForm(input, Script, "form").Select(r => r.IndexFieldName + "=" + r.IndexFieldValue + " " + r.IsValid + " " + r.ErrorDescription));
        }

        [Fact]
        public void Unknown_sessions_and_missing_scripts_fail_with_their_error_codes()
        {
            // "no such session" was never given to Init. The error code is read from the
            // exception's Data under the key "ErrorCode".
            KFSValidationException notInitialized = Assert.Throws<KFSValidationException>(() => Validation.ValidateForm(Validation.CreateFormValidationInput(), Script, "no such session"));
            Assert.Equal(KFSValidationManager.ValidationException.InstanceNotInitialized, notInitialized.Data["ErrorCode"]);
            // Init with a path that does not exist fails with AssemblyNotFound.
            KFSValidationException notFound = Assert.Throws<KFSValidationException>(() => Validation.Init(Script + ".missing", 1, "s", "jdoe", "en-US"));
            Assert.Equal(KFSValidationManager.ValidationException.AssemblyNotFound, notFound.Data["ErrorCode"]);
        }

        private static string[] Results(System.Collections.Generic.IList<IKFSFieldValidationResult> results)
        {
            // A passing result ends in a trailing space because its ErrorDescription adds no text.
            return results.Select(r => r.IndexFieldName + "=" + r.IndexFieldValue + " " + r.IsValid + " " + r.ErrorDescription).ToArray();
        }
    }
}
