// Plays the Java server of the JNI bridge (008): makes the stand-in JVM, loads the bridge
// (JNI_OnLoad), builds the Java arguments of each native method from the command line (several calls
// separated by a lone "+", on the one JVM), calls them in order and prints the Java objects that come
// back, or the Java exception each leaves pending.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;

internal static unsafe class Program
{
    private const string P = JavaVirtualMachine.Package;

    /// <summary>
    /// Main sets these three once before the first native runs, and every lambda in Natives reads
    /// them only when it is invoked, so all calls of one run share the one JVM, its env and the
    /// same receiver object.
    /// </summary>
    private static JavaVirtualMachine vm;
    private static JNIEnv_* env;
    private static _jobject* self;

    /// <summary>The native methods, as the Java server declares them: class.method, Java arguments.</summary>
    private static readonly Dictionary<string, Func<string[], object>> Natives = new Dictionary<string, Func<string[], object>> {
        ["KFSFormTypeManager.retrieveAllFormTypes"] = a => Ref(Module1.Java_com_galtarix_avalin_library_kfsnative_formtypes_KFSFormTypeManager_retrieveAllFormTypes(env, self)),
        ["KFSFormTypeManager.retrieveAllFormTypesAccessibleToUser"] = a => Ref(Module1.Java_com_galtarix_avalin_library_kfsnative_formtypes_KFSFormTypeManager_retrieveAllFormTypesAccessibleToUser(env, self, Java("user", a[0]))),
        ["KFSFormTypeManager.retrieveAllFormTypeNamesAccessibleToUser"] = a => Ref(Module1.Java_com_galtarix_avalin_library_kfsnative_formtypes_KFSFormTypeManager_retrieveAllFormTypeNamesAccessibleToUser(env, self, Java("user", a[0]))),
        ["KFSFormTypeManager.getLastUpdateTime"] = a => Module1.Java_com_galtarix_avalin_library_kfsnative_formtypes_KFSFormTypeManager_getLastUpdateTime(env, self),
        ["KFSLicenseManager.nativeVerifySystemLicense"] = a => Done(() => Module1.Java_com_galtarix_avalin_library_kfsnative_licensing_KFSLicenseManager_nativeVerifySystemLicense(env, self, Java("", a[0]))),
        ["KFSLicenseManager.nativeVerifyEnterpriseLicense"] = a => Done(() => Module1.Java_com_galtarix_avalin_library_kfsnative_licensing_KFSLicenseManager_nativeVerifyEnterpriseLicense(env, self, Java("", a[0]))),
        ["KFSLicenseManager.nativeVerifySharedLicenses"] = a => Done(() => Module1.Java_com_galtarix_avalin_library_kfsnative_licensing_KFSLicenseManager_nativeVerifySharedLicenses(env, self, Java("", a[0]), int.Parse(a[1]), int.Parse(a[2]))),
        ["KFSLicenseManager.doNativeShutdown"] = a => Done(() => Module1.Java_com_galtarix_avalin_library_kfsnative_licensing_KFSLicenseManager_doNativeShutdown(env, self, Java("", a[0]))),
        ["KFSReleaseManager.doNativeShutdown"] = a => Done(() => Module1.Java_com_galtarix_avalin_library_kfsnative_release_KFSReleaseManager_doNativeShutdown(env, self)),
        ["KFSReleaseManager.nativeRelease"] = a => Module1.Java_com_galtarix_avalin_library_kfsnative_release_KFSReleaseManager_nativeRelease(env, self, Java("formType", a[0]), Java("", a[1]), Java("", a[2])),
        ["KFSSecurityManager.authenticate"] = a => Ref(Module1.Java_com_galtarix_avalin_library_kfsnative_security_KFSSecurityManager_authenticate(env, self, Java("", a[0]), Java("", a[1]), Java("", a[2]))),
        ["KFSSecurityManager.authorize"] = a => Ref(Module1.Java_com_galtarix_avalin_library_kfsnative_security_KFSSecurityManager_authorize(env, self, Java("", a[0]), Java("sid", a[1]))),
        ["KFSSecurityManager.retrieveAggregateUsers"] = a => Ref(Module1.Java_com_galtarix_avalin_library_kfsnative_security_KFSSecurityManager_retrieveAggregateUsers(env, self)),
        ["KFSSecurityManager.retrieveExplicitGroups"] = a => Ref(Module1.Java_com_galtarix_avalin_library_kfsnative_security_KFSSecurityManager_retrieveExplicitGroups(env, self)),
        ["KFSSecurityManager.retrieveExplicitUsers"] = a => Ref(Module1.Java_com_galtarix_avalin_library_kfsnative_security_KFSSecurityManager_retrieveExplicitUsers(env, self)),
        ["KFSSecurityManager.retrieveGroupMembership"] = a => Ref(Module1.Java_com_galtarix_avalin_library_kfsnative_security_KFSSecurityManager_retrieveGroupMembership(env, self, Java("user", a[0]))),
        ["KFSSecurityManager.getAdminUser"] = a => Ref(Module1.Java_com_galtarix_avalin_library_kfsnative_security_KFSSecurityManager_getAdminUser(env, self)),
        ["KFSSecurityManager.resolveUser"] = a => Ref(Module1.Java_com_galtarix_avalin_library_kfsnative_security_KFSSecurityManager_resolveUser(env, self, Java("", a[0]), Java("", a[1]))),
        ["KFSValidationManager.getFieldsToValidate"] = a => Ref(Module1.Java_com_galtarix_avalin_library_kfsnative_validation_KFSValidationManager_getFieldsToValidate(env, self, Java("validation/KFSFormValidationContext", a[0]), Java("", a[1]), Java("", a[2]))),
        ["KFSValidationManager.validateField"] = a => Ref(Module1.Java_com_galtarix_avalin_library_kfsnative_validation_KFSValidationManager_validateField(env, self, Java("validation/KFSFieldValidationInput", a[0]), Java("", a[1]), Java("", a[2]))),
        ["KFSValidationManager.validateForm"] = a => Ref(Module1.Java_com_galtarix_avalin_library_kfsnative_validation_KFSValidationManager_validateForm(env, self, Java("validation/KFSFormValidationInput", a[0]), Java("", a[1]), Java("", a[2]))),
        ["KFSValidationManager.init"] = a => Done(() => Module1.Java_com_galtarix_avalin_library_kfsnative_validation_KFSValidationManager_init(env, self, Java("", a[0]), int.Parse(a[1]), Java("", a[2]), Java("", a[3]), Java("", a[4]))),
    };

    /// <summary>
    /// Returns 2 (with usage) when any call matches no native method or more than one, 1 when
    /// JNI_OnLoad fails or any call leaves a Java exception pending, and 0 otherwise; a call that
    /// throws in Java does not stop the later calls.
    /// </summary>
    private static int Main(string[] args)
    {
        // Starts with one empty call so the arguments before the first "+" land in it; "a x + b"
        // gives [[a, x], [b]], while no arguments or a trailing "+" leave an empty call, which
        // matches nothing and shows the usage.
        var calls = new List<List<string>> { new List<string>() };
        foreach (string arg in args) {
            if (arg == "+") {
                calls.Add(new List<string>());
            } else {
                calls[calls.Count - 1].Add(arg);
            }
        }
        // A key matches when "." + key ends with "." + the given name, so "doNativeShutdown"
        // matches both License and Release managers (two matches, usage),
        // "KFSReleaseManager.doNativeShutdown" matches one, and the leading dot keeps "Shutdown"
        // from matching "doNativeShutdown".
        string[][] names = calls.Select(c => Natives.Keys.Where(k => c.Count > 0 && ("." + k).EndsWith("." + c[0])).ToArray()).ToArray();
        // Every call is resolved before the JVM is made, so one bad name anywhere stops the run
        // with no native executed.
        if (names.Any(n => n.Length != 1)) {
            Console.Error.WriteLine("usage: JavaServer <[Class.]nativeMethod> [Java arguments...] [+ <nativeMethod> [Java arguments...]]...;");
            Console.Error.WriteLine("  calls separated by a lone \"+\" run in order on one JVM; a Java argument is text, an int,");
            Console.Error.WriteLine("  a user \"objectID;userID;name;profileID;isLinked;isLocal\", a SID \"S-1-5-...\",");
            Console.Error.WriteLine("  index fields \"Name=Value;Name=Value\" (validateField: \"Current|Name=Value;...\"),");
            Console.Error.WriteLine("  a form type \"BatchClass|FormType|page1;page2|*BatchField=Value;DocumentField=Value\".");
            Console.Error.WriteLine("Native methods: " + string.Join(", ", Natives.Keys));
            return 2;
        }
        vm = new JavaVirtualMachine();
        env = vm.Env;
        // A plain java/lang/Object, held as a local reference, is passed as the receiver argument
        // of every native method.
        self = vm.NewLocalRef(vm.New("java/lang/Object"));
        // Must run before any native method; a negative return is the JNI failure value.
        if (Module1.JNI_OnLoad(vm.Vm, null) < 0) {
            Console.Error.WriteLine("JNI_OnLoad failed: the JVM lacks a class or method the bridge needs");
            return 1;
        }
        int exitCode = 0;
        for (int i = 0; i < calls.Count; i++) {
            // Drops the method name and pads with five nulls, enough for a[0]..a[4] of
            // KFSValidationManager.init, so a missing text argument becomes a Java null through
            // ToJava; int arguments still need text for int.Parse, and extra arguments are
            // ignored.
            string[] javaArguments = calls[i].Skip(1).Concat(Enumerable.Repeat((string)null, 5)).ToArray();
            // The result is the dereferenced object from Ref, the native's own return value
            // (getLastUpdateTime, nativeRelease), or "done" from Done.
            object result = Natives[names[i][0]](javaArguments);
            // Checked after every call, before the result is looked at, since a native can return
            // a value and still leave an exception pending.
            JavaObject exception = vm.PendingException;
            if (exception != null) {
                // The class name prints with dots, as "java/lang/IllegalStateException" becomes
                // "java.lang.IllegalStateException"; the code suffix appears only when the
                // exception's errorCode is not null.
                Console.WriteLine("Java exception " + exception.Class.Name.Replace('/', '.') + ": " + exception["message"]
                    + (exception["errorCode"] != null ? " (code " + exception["errorCode"] + ")" : ""));
                // Thrown in the Java server when the native method returns; the next call starts without it.
                vm.PendingException = null;
                // Stays 1 for the rest of the run even if later calls succeed.
                exitCode = 1;
            } else if (result is JavaObject list && list.Class.Name == "java/util/ArrayList") {
                list.List().ForEach(Console.WriteLine);
            } else {
                Console.WriteLine(result ?? "null");
            }
        }
        return exitCode;
    }

    private static object Ref(_jobject* reference)
    {
        return vm.Deref(reference);
    }

    /// <summary>
    /// Void natives have nothing to return; the fixed "done" gives each call a line of output.
    /// </summary>
    private static object Done(Action native)
    {
        native();
        return "done";
    }

    /// <summary>
    /// Builds the Java object from its text, then hands the native a local reference to it, as a
    /// Java caller would.
    /// </summary>
    private static _jobject* Java(string kind, string text)
    {
        return vm.NewLocalRef(ToJava(kind, text));
    }

    /// <summary>The Java object the server passes for this parameter, built from its text.</summary>
    private static object ToJava(string kind, string text)
    {
        // Checked first, since the Split below would throw on null.
        if (text == null) {
            return null;
        }
        // Split for every kind, but only the KFSFieldValidationInput and formType cases read
        // parts.
        string[] parts = text.Split('|');
        switch (kind) {
            case "user":
                // Order is objectID;userID;name;profileID;isLinked;isLocal: "o1;u1;User
                // One;3;false;true" passes o1, User One, false and true to the constructor, then
                // sets userID u1 and profileID 3; fewer than six parts throw, and bool.Parse takes
                // only true or false in any case.
                string[] user = text.Split(';');
                JavaObject kfsUser = vm.New(P + "security/KFSUser", user[0], user[2], null, bool.Parse(user[4]), bool.Parse(user[5]), false, false);
                kfsUser["userID"] = user[1];
                kfsUser["profileID"] = int.Parse(user[3]);
                return kfsUser;
            case "sid":
                var sid = new SecurityIdentifier(text);
                var bytes = new byte[sid.BinaryLength];
                sid.GetBinaryForm(bytes, 0);
                // Java bytes are signed, so each byte of the binary SID is cast to sbyte (0xFF
                // becomes -1) to give a Java byte[].
                return bytes.Select(b => (sbyte)b).ToArray();
            case "validation/KFSFieldValidationInput":
                // "Current|Name=Value;..." gives the current field's name in parts[0] and its
                // pairs in parts[1].
                return vm.New(P + kind, parts[0], Pairs(parts[1]));
            case "validation/KFSFormValidationContext":
            case "validation/KFSFormValidationInput":
                // The object[] wrapper keeps the pair array as one constructor argument rather
                // than letting it stand for the whole argument list.
                return vm.New(P + kind, new object[] { Pairs(text) });
            case "formType":
                var fields = Fields(parts[3]).Select(f => {
                    // A leading '*' marks a batch field: "*Dept=AP;InvoiceNo=123456" makes Dept
                    // with the last flag true and value AP, and InvoiceNo with false and 123456.
                    JavaObject field = vm.New(P + "formtypes/KFSIndexField", f[0].TrimStart('*'), null, false, false, null, f[0].StartsWith("*"));
                    field["value"] = f[1];
                    return (object)field;
                });
                // parts[0] is the batch class and parts[1] the form type name; text with fewer
                // than four '|' parts throws before this, at parts[3].
                JavaObject formType = vm.New(P + "formtypes/KFSFormType", parts[0], parts[1], vm.NewList(fields));
                // Pages stay plain strings, "p1.tif;p2.tif" giving two; empty entries are kept
                // here, unlike in Fields.
                formType["pages"] = vm.NewList(parts[2].Split(';'));
                return formType;
            default:
                // Every other kind, including "", goes to Java as the text itself.
                return text;
        }
    }

    private static string[][] Fields(string text)
    {
        // "A=1;;B=x=y" gives [[A, 1], [B, x=y]]: empty entries are dropped and only the first '='
        // splits, so values may hold '='; a pair without '=' has one element and makes the
        // callers' f[1] throw.
        return text.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(f => f.Split(new[] { '=' }, 2)).ToArray();
    }

    private static object[] Pairs(string text)
    {
        // Each pair becomes a validation KFSIndexField of name and value, returned as object[] for
        // use as a constructor argument.
        return Fields(text).Select(f => (object)vm.New(P + "validation/KFSIndexField", f[0], f[1])).ToArray();
    }
}
