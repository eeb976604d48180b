internal partial class Module1 {
    /// <summary>
    /// Packs JNI 1.4 as the major version in the high 16 bits and the minor version in the low 16
    /// bits. It is the version asked of GetEnv and the one JNI_OnLoad reports back, which tells the
    /// JVM the least JNI version the library needs.
    /// </summary>
    internal const int JNI_VERSION_1_4 = 0x00010004;

    /// <summary>
    /// Returned by JNI_OnLoad when the environment or any lookup fails; the JVM then refuses to
    /// load the library, so none of its native methods can be called.
    /// </summary>
    internal const int JNI_ERR = -1;

    /// <summary>
    /// JNI names classes with slashes, not dots; the trailing slash lets a path such as
    /// security/KFSUser be appended directly, both to name a class and inside a descriptor after L.
    /// </summary>
    internal const string KfsNativePackage = "com/galtarix/avalin/library/kfsnative/";

    // The Java classes (global references) and method ids that the native methods use, each named
    // after the Java class and method it stands for.
    internal static unsafe _jclass* ArrayListClass, NativeExceptionClass, StackFrameClass, FormTypeExceptionClass, LicenseExceptionClass, SecurityExceptionClass, ValidationExceptionClass, ReleaseExceptionClass, UserClass, GroupClass, FormTypeClass, FormTypeNameClass, IndexFieldClass, FieldTypeClass, FieldValidationInfoClass, FieldValidationResultClass, FormValidationResultClass;

    /// <summary>
    /// Constructor ids, looked up under the name &lt;init&gt;, for creating Java objects through
    /// NewObject; each pairs with the class field of the same prefix.
    /// </summary>
    internal static unsafe _jmethodID* ArrayListConstructor, StackFrameConstructor, FormTypeExceptionConstructor, LicenseExceptionConstructor, SecurityExceptionConstructor, ValidationExceptionConstructor, ReleaseExceptionConstructor, UserConstructor, GroupConstructor, FormTypeConstructor, FormTypeNameConstructor, IndexFieldConstructor, FieldTypeConstructor, FieldValidationInfoConstructor, FieldValidationResultConstructor, FormValidationResultConstructor;

    /// <summary>
    /// Instance method ids, called through the Call*Method wrappers below. A method id stays valid
    /// while its class stays loaded, so these are looked up once and reused by later native calls.
    /// </summary>
    internal static unsafe _jmethodID* ArrayListToArray, ArrayListAdd, NativeExceptionSetNativeStack, SecurityObjectSetProfileID, SecurityObjectSetUserID, SecurityObjectGetObjectID, SecurityObjectGetUserID, SecurityObjectGetName, SecurityObjectGetProfileID, SecurityObjectIsLinked, SecurityObjectIsLocal, FormTypeSetValidationAssemblyPath, FormTypeGetPages, FormTypeGetIndexFields, FormTypeGetBatchClassName, FormTypeGetFormTypeName, IndexFieldSetDisplayLabel, IndexFieldIsBatchField, IndexFieldGetValue, IndexFieldGetName, FieldTypeSetLookupType, FieldTypeSetScale, FieldTypeSetWidth, FormValidationContextGetIndexFields, FieldValidationInputGetIndexFields, FormValidationInputGetIndexFields, FieldValidationInputGetCurrentIndexFieldName, ValidationIndexFieldGetValue, ValidationIndexFieldGetName, FieldValidationInfoAddSuggestedValue, FieldValidationResultAddPossibleIndexFieldValue;

    /// <summary>
    /// Called by the JVM when it loads the library: caches the Java classes and method ids and
    /// creates the KFS AppDomain. A class or method the JVM lacks fails the load.
    /// </summary>
    internal static unsafe int JNI_OnLoad(JavaVM_* vm, void* reserved) {
        JNIEnv_* pEnv;
        // GetEnv sets pEnv to the calling thread's JNIEnv for the requested version; a nonzero
        // result, such as an unsupported version, ends the load before any lookup.
        if (((delegate*<JavaVM_*, void**, int, int>)vm->functions->GetEnv)(vm, (void**)&pEnv, JNI_VERSION_1_4) != 0) {
            return JNI_ERR;
        }
        // S is the JNI descriptor of String and P is the package prefix. The descriptors below are
        // built by concatenation, so "(" + S + "I)V" reads (Ljava/lang/String;I)V, a void method
        // taking a String and an int.
        const string S = "Ljava/lang/String;", P = KfsNativePackage;
        // securityObject is a void method of three Strings and four booleans, used by both the
        // user and the group constructors; pairs is a no-argument method returning an array of the
        // validation package's KFSIndexField.
        const string securityObject = "(" + S + S + S + "ZZZZ)V", pairs = "()[L" + P + "validation/KFSIndexField;";
        // Every lookup ANDs its outcome into found, so the remaining lookups still run after one
        // fails, and one missing class or method anywhere fails the whole load at the end.
        bool found = true;
        ArrayListClass = FindJavaClass(pEnv, "java/util/ArrayList", ref found);
        ArrayListConstructor = GetJavaMethodId(pEnv, ArrayListClass, "<init>", "()V", ref found);
        ArrayListAdd = GetJavaMethodId(pEnv, ArrayListClass, "add", "(Ljava/lang/Object;)Z", ref found);
        ArrayListToArray = GetJavaMethodId(pEnv, ArrayListClass, "toArray", "()[Ljava/lang/Object;", ref found);
        NativeExceptionClass = FindJavaClass(pEnv, P + "KFSNativeException", ref found);
        NativeExceptionSetNativeStack = GetJavaMethodId(pEnv, NativeExceptionClass, "setNativeStack", "(Ljava/util/List;)V", ref found);
        StackFrameClass = FindJavaClass(pEnv, P + "KFSNativeStackFrame", ref found);
        StackFrameConstructor = GetJavaMethodId(pEnv, StackFrameClass, "<init>", "(" + S + S + S + "I)V", ref found);
        FormTypeExceptionClass = FindJavaClass(pEnv, P + "formtypes/KFSFormTypeException", ref found);
        FormTypeExceptionConstructor = GetJavaMethodId(pEnv, FormTypeExceptionClass, "<init>", "(" + S + ")V", ref found);
        LicenseExceptionClass = FindJavaClass(pEnv, P + "licensing/KFSLicenseException", ref found);
        LicenseExceptionConstructor = GetJavaMethodId(pEnv, LicenseExceptionClass, "<init>", "(" + S + ")V", ref found);
        ReleaseExceptionClass = FindJavaClass(pEnv, P + "release/KFSReleaseException", ref found);
        ReleaseExceptionConstructor = GetJavaMethodId(pEnv, ReleaseExceptionClass, "<init>", "(" + S + ")V", ref found);
        SecurityExceptionClass = FindJavaClass(pEnv, P + "security/KFSSecurityException", ref found);
        SecurityExceptionConstructor = GetJavaMethodId(pEnv, SecurityExceptionClass, "<init>", "(" + S + "I)V", ref found);
        ValidationExceptionClass = FindJavaClass(pEnv, P + "validation/KFSValidationException", ref found);
        ValidationExceptionConstructor = GetJavaMethodId(pEnv, ValidationExceptionClass, "<init>", "(" + S + "I)V", ref found);

        UserClass = FindJavaClass(pEnv, P + "security/KFSUser", ref found);
        UserConstructor = GetJavaMethodId(pEnv, UserClass, "<init>", securityObject, ref found);
        GroupClass = FindJavaClass(pEnv, P + "security/KFSGroup", ref found);
        GroupConstructor = GetJavaMethodId(pEnv, GroupClass, "<init>", securityObject, ref found);
        // These ids are resolved against the user class, not the group class, and are kept under
        // SecurityObject names.
        SecurityObjectSetProfileID = GetJavaMethodId(pEnv, UserClass, "setProfileID", "(I)V", ref found);
        SecurityObjectSetUserID = GetJavaMethodId(pEnv, UserClass, "setUserID", "(" + S + ")V", ref found);
        SecurityObjectGetObjectID = GetJavaMethodId(pEnv, UserClass, "getObjectID", "()" + S, ref found);
        SecurityObjectGetUserID = GetJavaMethodId(pEnv, UserClass, "getUserID", "()" + S, ref found);
        SecurityObjectGetName = GetJavaMethodId(pEnv, UserClass, "getName", "()" + S, ref found);
        SecurityObjectGetProfileID = GetJavaMethodId(pEnv, UserClass, "getProfileID", "()I", ref found);
        SecurityObjectIsLinked = GetJavaMethodId(pEnv, UserClass, "isLinked", "()Z", ref found);
        SecurityObjectIsLocal = GetJavaMethodId(pEnv, UserClass, "isLocal", "()Z", ref found);

        FormTypeClass = FindJavaClass(pEnv, P + "formtypes/KFSFormType", ref found);
        FormTypeConstructor = GetJavaMethodId(pEnv, FormTypeClass, "<init>", "(" + S + S + "Ljava/util/List;)V", ref found);
        FormTypeSetValidationAssemblyPath = GetJavaMethodId(pEnv, FormTypeClass, "setValidationAssemblyPath", "(" + S + ")V", ref found);
        FormTypeGetBatchClassName = GetJavaMethodId(pEnv, FormTypeClass, "getBatchClassName", "()" + S, ref found);
        FormTypeGetFormTypeName = GetJavaMethodId(pEnv, FormTypeClass, "getFormTypeName", "()" + S, ref found);
        FormTypeGetPages = GetJavaMethodId(pEnv, FormTypeClass, "getPages", "()Ljava/util/List;", ref found);
        FormTypeGetIndexFields = GetJavaMethodId(pEnv, FormTypeClass, "getIndexFields", "()Ljava/util/List;", ref found);
        FormTypeNameClass = FindJavaClass(pEnv, P + "formtypes/KFSFormTypeName", ref found);
        FormTypeNameConstructor = GetJavaMethodId(pEnv, FormTypeNameClass, "<init>", "(" + S + S + ")V", ref found);
        FieldTypeClass = FindJavaClass(pEnv, P + "formtypes/KFSFieldType", ref found);
        FieldTypeConstructor = GetJavaMethodId(pEnv, FieldTypeClass, "<init>", "(" + S + "Ljava/util/List;Z)V", ref found);
        FieldTypeSetWidth = GetJavaMethodId(pEnv, FieldTypeClass, "setWidth", "(I)V", ref found);
        FieldTypeSetScale = GetJavaMethodId(pEnv, FieldTypeClass, "setScale", "(I)V", ref found);
        FieldTypeSetLookupType = GetJavaMethodId(pEnv, FieldTypeClass, "setLookupType", "(I)V", ref found);
        IndexFieldClass = FindJavaClass(pEnv, P + "formtypes/KFSIndexField", ref found);
        // Takes String, String, boolean, boolean, a KFSFieldType and boolean; the field type is
        // named by its full slash path between L and ;, as in any JNI object descriptor.
        IndexFieldConstructor = GetJavaMethodId(pEnv, IndexFieldClass, "<init>", "(" + S + S + "ZZL" + P + "formtypes/KFSFieldType;Z)V", ref found);
        IndexFieldSetDisplayLabel = GetJavaMethodId(pEnv, IndexFieldClass, "setDisplayLabel", "(" + S + ")V", ref found);
        IndexFieldGetName = GetJavaMethodId(pEnv, IndexFieldClass, "getName", "()" + S, ref found);
        IndexFieldGetValue = GetJavaMethodId(pEnv, IndexFieldClass, "getValue", "()" + S, ref found);
        IndexFieldIsBatchField = GetJavaMethodId(pEnv, IndexFieldClass, "isBatchField", "()Z", ref found);

        // The validation inputs are only read, so their classes are looked up but not kept.
        _jclass* javaClass = FindJavaClass(pEnv, P + "validation/KFSIndexField", ref found);
        ValidationIndexFieldGetName = GetJavaMethodId(pEnv, javaClass, "getName", "()" + S, ref found);
        ValidationIndexFieldGetValue = GetJavaMethodId(pEnv, javaClass, "getValue", "()" + S, ref found);
        // The class reference is passed straight in and not stored, so only the method id outlives
        // this line; the same holds for the input class on the next line.
        FormValidationContextGetIndexFields = GetJavaMethodId(pEnv, FindJavaClass(pEnv, P + "validation/KFSFormValidationContext", ref found), "getIndexFields", pairs, ref found);
        FormValidationInputGetIndexFields = GetJavaMethodId(pEnv, FindJavaClass(pEnv, P + "validation/KFSFormValidationInput", ref found), "getIndexFields", pairs, ref found);
        // javaClass is reused for a second class, and the next two method ids are both taken from
        // it.
        javaClass = FindJavaClass(pEnv, P + "validation/KFSFieldValidationInput", ref found);
        FieldValidationInputGetIndexFields = GetJavaMethodId(pEnv, javaClass, "getIndexFields", pairs, ref found);
        FieldValidationInputGetCurrentIndexFieldName = GetJavaMethodId(pEnv, javaClass, "getCurrentIndexFieldName", "()" + S, ref found);
        FieldValidationInfoClass = FindJavaClass(pEnv, P + "validation/KFSFieldValidationInfo", ref found);
        FieldValidationInfoConstructor = GetJavaMethodId(pEnv, FieldValidationInfoClass, "<init>", "(" + S + S + "ZZZ)V", ref found);
        FieldValidationInfoAddSuggestedValue = GetJavaMethodId(pEnv, FieldValidationInfoClass, "addSuggestedValue", "(" + S + ")V", ref found);
        FieldValidationResultClass = FindJavaClass(pEnv, P + "validation/KFSFieldValidationResult", ref found);
        // Descriptor (ZLjava/lang/String;ZLjava/lang/String;Ljava/lang/String;ZI)V: boolean,
        // String, boolean, String, String, boolean and int, in that order, which each NewObject
        // call must match.
        FieldValidationResultConstructor = GetJavaMethodId(pEnv, FieldValidationResultClass, "<init>", "(Z" + S + "Z" + S + S + "ZI)V", ref found);
        FieldValidationResultAddPossibleIndexFieldValue = GetJavaMethodId(pEnv, FieldValidationResultClass, "addPossibleIndexFieldValue", "(" + S + ")V", ref found);
        FormValidationResultClass = FindJavaClass(pEnv, P + "validation/KFSFormValidationResult", ref found);
        FormValidationResultConstructor = GetJavaMethodId(pEnv, FormValidationResultClass, "<init>", "(Z" + S + S + S + ")V", ref found);
        if (!found) {
            return JNI_ERR;
        }
        // Runs only after every lookup has succeeded, so a rejected load creates no KFS AppDomain
        // and adds no resolve handler.
        Galtarix.KFSNative.AppDomainMarshaller.InitializeAppDomain();
        // Server library types that come back by value (an exception's ErrorCode) load from the
        // install's KFS folder.
        System.AppDomain.CurrentDomain.AssemblyResolve += Galtarix.KFSNative.AppDomainMarshaller.ResolveAssemblyPath;
        // Reports the JNI version the library needs; the JVM accepts the library only if it
        // supports that version.
        return JNI_VERSION_1_4;
    }

    /// <summary>
    /// Wraps TryFindJavaClass with a .NET string name and folds its success into found, returning
    /// whatever class pointer was written, or null when none was written.
    /// </summary>
    private static unsafe _jclass* FindJavaClass(JNIEnv_* pEnv, string className, ref bool found) {
        // Starts null so that a class never written stays null, which GetJavaMethodId then counts
        // as a failure.
        _jclass* javaClass = null;
        // JNI expects a null-terminated UTF-8 name, hence the added "\0". fixed pins the bytes
        // only while the native lookup reads them, so the pointer must not outlive the block.
        fixed (byte* name = System.Text.Encoding.UTF8.GetBytes(className + "\0")) {
            found &= TryFindJavaClass(pEnv, &javaClass, (sbyte*)name);
        }
        return javaClass;
    }

    /// <summary>
    /// Same pattern for methods: the name and descriptor are both null-terminated UTF-8 and are
    /// pinned together for the one call.
    /// </summary>
    private static unsafe _jmethodID* GetJavaMethodId(JNIEnv_* pEnv, _jclass* javaClass, string methodName, string methodDescriptor, ref bool found) {
        _jmethodID* methodId = null;
        fixed (byte* name = System.Text.Encoding.UTF8.GetBytes(methodName + "\0"), descriptor = System.Text.Encoding.UTF8.GetBytes(methodDescriptor + "\0")) {
            // && skips the JVM call when the class lookup failed, so each method of a missing
            // class counts as one more failure and is left null.
            found &= javaClass != null && TryGetJavaMethodId(pEnv, javaClass, &methodId, (sbyte*)name, (sbyte*)descriptor);
        }
        return methodId;
    }

    // The JNIEnv calls, each through the JVM's function table. The Call*/NewObject forms take
    // their Java arguments as a jvalue array, as the *A functions of jni.h do.

    internal static unsafe int GetStringLength(JNIEnv_* pEnv, _jstring* javaString) {
        // Counts UTF-16 units, not bytes; a character outside the Basic Multilingual Plane counts
        // as 2.
        return ((delegate*<JNIEnv_*, _jstring*, int>)pEnv->functions->GetStringLength)(pEnv, javaString);
    }

    /// <summary>
    /// isCopy holds an address passed on as jboolean*; 0 means the JVM need not report whether it
    /// copied. The chars are not null-terminated, so GetStringLength gives the count, and each call
    /// must be paired with ReleaseStringChars.
    /// </summary>
    internal static unsafe ushort* GetStringChars(JNIEnv_* pEnv, _jstring* javaString, nint isCopy) {
        return ((delegate*<JNIEnv_*, _jstring*, byte*, ushort*>)pEnv->functions->GetStringChars)(pEnv, javaString, (byte*)isCopy);
    }

    /// <summary>
    /// Hands back the buffer from GetStringChars for the same string; until then the JVM may keep
    /// the string pinned or keep the copy alive.
    /// </summary>
    internal static unsafe void ReleaseStringChars(JNIEnv_* pEnv, _jstring* javaString, ushort* javaChars) {
        ((delegate*<JNIEnv_*, _jstring*, ushort*, void>)pEnv->functions->ReleaseStringChars)(pEnv, javaString, javaChars);
    }

    /// <summary>A .NET string as a new Java string; null stays null.</summary>
    internal static unsafe _jstring* NewString(JNIEnv_* pEnv, string text) {
        if (text == null) {
            return null;
        }
        fixed (char* chars = text) {
            // A .NET string and a Java string are both UTF-16, so the chars go over unconverted
            // with Length as the count: "ab" gives a Java string of length 2.
            return ((delegate*<JNIEnv_*, ushort*, int, _jstring*>)pEnv->functions->NewString)(pEnv, (ushort*)chars, text.Length);
        }
    }

    /// <summary>
    /// Returns a local reference to the class, or null with an exception pending in the JVM when
    /// the class is not found.
    /// </summary>
    internal static unsafe _jclass* FindClass(JNIEnv_* pEnv, sbyte* className) {
        return ((delegate*<JNIEnv_*, sbyte*, _jclass*>)pEnv->functions->FindClass)(pEnv, className);
    }

    /// <summary>
    /// Returns null, with NoSuchMethodError pending in the JVM, when the class has no method of
    /// that name and descriptor; constructors use the name &lt;init&gt;.
    /// </summary>
    internal static unsafe _jmethodID* GetMethodID(JNIEnv_* pEnv, _jclass* javaClass, sbyte* methodName, sbyte* methodDescriptor) {
        return ((delegate*<JNIEnv_*, _jclass*, sbyte*, sbyte*, _jmethodID*>)pEnv->functions->GetMethodID)(pEnv, javaClass, methodName, methodDescriptor);
    }

    /// <summary>
    /// Local references from JNI calls end when the native method returns; a global reference stays
    /// valid across calls and threads until it is deleted, which is what cached class pointers
    /// need.
    /// </summary>
    internal static unsafe _jobject* NewGlobalRef(JNIEnv_* pEnv, _jobject* javaObject) {
        return ((delegate*<JNIEnv_*, _jobject*, _jobject*>)pEnv->functions->NewGlobalRef)(pEnv, javaObject);
    }

    internal static unsafe _jobject* NewObject(JNIEnv_* pEnv, _jclass* javaClass, _jmethodID* constructor, params jvalue[] arguments) {
        // Pins the argument array for the call; with no arguments the pointer is null, and a
        // method without parameters reads no entries from it.
        fixed (jvalue* values = arguments) {
            return ((delegate*<JNIEnv_*, _jclass*, _jmethodID*, jvalue*, _jobject*>)pEnv->functions->NewObjectA)(pEnv, javaClass, constructor, values);
        }
    }

    /// <summary>
    /// Yields the Java boolean as a byte: 0 for false and 1 for true.
    /// </summary>
    internal static unsafe byte CallBooleanMethod(JNIEnv_* pEnv, _jobject* javaObject, _jmethodID* method, params jvalue[] arguments) {
        fixed (jvalue* values = arguments) {
            return ((delegate*<JNIEnv_*, _jobject*, _jmethodID*, jvalue*, byte>)pEnv->functions->CallBooleanMethodA)(pEnv, javaObject, method, values);
        }
    }

    internal static unsafe void CallVoidMethod(JNIEnv_* pEnv, _jobject* javaObject, _jmethodID* method, params jvalue[] arguments) {
        fixed (jvalue* values = arguments) {
            ((delegate*<JNIEnv_*, _jobject*, _jmethodID*, jvalue*, void>)pEnv->functions->CallVoidMethodA)(pEnv, javaObject, method, values);
        }
    }

    /// <summary>
    /// Returns a local reference, or null when the Java method returned null or threw; a thrown
    /// Java exception stays pending and shows only through the JVM's exception check.
    /// </summary>
    internal static unsafe _jobject* CallObjectMethod(JNIEnv_* pEnv, _jobject* javaObject, _jmethodID* method, params jvalue[] arguments) {
        fixed (jvalue* values = arguments) {
            return ((delegate*<JNIEnv_*, _jobject*, _jmethodID*, jvalue*, _jobject*>)pEnv->functions->CallObjectMethodA)(pEnv, javaObject, method, values);
        }
    }

    internal static unsafe int CallIntMethod(JNIEnv_* pEnv, _jobject* javaObject, _jmethodID* method, params jvalue[] arguments) {
        fixed (jvalue* values = arguments) {
            return ((delegate*<JNIEnv_*, _jobject*, _jmethodID*, jvalue*, int>)pEnv->functions->CallIntMethodA)(pEnv, javaObject, method, values);
        }
    }

    internal static unsafe int GetArrayLength(JNIEnv_* pEnv, _jarray* javaArray) {
        return ((delegate*<JNIEnv_*, _jarray*, int>)pEnv->functions->GetArrayLength)(pEnv, javaArray);
    }

    /// <summary>
    /// Returns a new local reference for each element; in a loop over a long array, DeleteLocalRef
    /// keeps the local frame from filling.
    /// </summary>
    internal static unsafe _jobject* GetObjectArrayElement(JNIEnv_* pEnv, _jobjectArray* javaArray, int index) {
        return ((delegate*<JNIEnv_*, _jobjectArray*, int, _jobject*>)pEnv->functions->GetObjectArrayElement)(pEnv, javaArray, index);
    }

    /// <summary>
    /// Returns the elements, pinned or copied; the pointer stays valid until
    /// ReleaseByteArrayElements is called with it.
    /// </summary>
    internal static unsafe sbyte* GetByteArrayElements(JNIEnv_* pEnv, _jbyteArray* javaArray, nint isCopy) {
        return ((delegate*<JNIEnv_*, _jbyteArray*, byte*, sbyte*>)pEnv->functions->GetByteArrayElements)(pEnv, javaArray, (byte*)isCopy);
    }

    /// <summary>
    /// mode follows JNI: 0 copies back changes and frees the buffer, JNI_COMMIT copies back only,
    /// and JNI_ABORT frees without copying back.
    /// </summary>
    internal static unsafe void ReleaseByteArrayElements(JNIEnv_* pEnv, _jbyteArray* javaArray, sbyte* elements, int mode) {
        ((delegate*<JNIEnv_*, _jbyteArray*, sbyte*, int, void>)pEnv->functions->ReleaseByteArrayElements)(pEnv, javaArray, elements, mode);
    }

    /// <summary>
    /// Frees one local reference early instead of at return from the native method; the JVM
    /// guarantees only a small number of local slots per frame.
    /// </summary>
    internal static unsafe void DeleteLocalRef(JNIEnv_* pEnv, _jobject* javaObject) {
        ((delegate*<JNIEnv_*, _jobject*, void>)pEnv->functions->DeleteLocalRef)(pEnv, javaObject);
    }

    /// <summary>
    /// Gives 1 when the object is an instance of the class or a subclass, and also for a null
    /// object; it gives 0 otherwise.
    /// </summary>
    internal static unsafe byte IsInstanceOf(JNIEnv_* pEnv, _jobject* javaObject, _jclass* javaClass) {
        return ((delegate*<JNIEnv_*, _jobject*, _jclass*, byte>)pEnv->functions->IsInstanceOf)(pEnv, javaObject, javaClass);
    }

    /// <summary>
    /// Only marks the throwable as pending and returns 0 on success; the Java exception takes
    /// effect once native code returns to the JVM, so code after this call still runs.
    /// </summary>
    internal static unsafe int Throw(JNIEnv_* pEnv, _jthrowable* javaThrowable) {
        return ((delegate*<JNIEnv_*, _jthrowable*, int>)pEnv->functions->Throw)(pEnv, javaThrowable);
    }
}
