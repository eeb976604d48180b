internal partial class Module1 {
    internal const int JNI_VERSION_1_4 = 0x00010004;

    internal const int JNI_ERR = -1;

    internal const string KfsNativePackage = "com/galtarix/avalin/library/kfsnative/";

    // The Java classes (global references) and method ids that the native methods use. Each class
    // comes right after its constructor and methods: gq is the ArrayList constructor, gr the class.
    internal static unsafe _jclass* gr, gn, gl, fg, gd, gf, ee, gt, gj, gh, gb, fu, fs, fl, em, eu, eg;

    internal static unsafe _jmethodID* gq, gk, ff, gc, ge, ed, gs, gi, gg, ga, ft, fr, fk, el, et, ef;

    internal static unsafe _jmethodID* go, gp, gm, du, dv, ec, dz, eb, ea, dy, dx, fv, fw, fx, fy, fz, fm, fo, fp, fq, fh, fi, fj, ep, ez, eh, fa, ev, ew, ek, es;

    /// <summary>
    /// Called by the JVM when it loads the library: caches the Java classes and method ids and
    /// creates the KFS AppDomain. A class or method the JVM lacks fails the load.
    /// </summary>
    internal static unsafe int JNI_OnLoad(JavaVM_* vm, void* reserved) {
        JNIEnv_* pEnv;
        if (((delegate*<JavaVM_*, void**, int, int>)vm->functions->GetEnv)(vm, (void**)&pEnv, JNI_VERSION_1_4) != 0) {
            return JNI_ERR;
        }
        const string S = "Ljava/lang/String;", P = KfsNativePackage;
        const string securityObject = "(" + S + S + S + "ZZZZ)V", pairs = "()[L" + P + "validation/KFSIndexField;";
        bool found = true;
        gr = FindJavaClass(pEnv, "java/util/ArrayList", ref found);
        gq = GetJavaMethodId(pEnv, gr, "<init>", "()V", ref found);
        gp = GetJavaMethodId(pEnv, gr, "add", "(Ljava/lang/Object;)Z", ref found);
        go = GetJavaMethodId(pEnv, gr, "toArray", "()[Ljava/lang/Object;", ref found);
        gn = FindJavaClass(pEnv, P + "KFSNativeException", ref found);
        gm = GetJavaMethodId(pEnv, gn, "setNativeStack", "(Ljava/util/List;)V", ref found);
        gl = FindJavaClass(pEnv, P + "KFSNativeStackFrame", ref found);
        gk = GetJavaMethodId(pEnv, gl, "<init>", "(" + S + S + S + "I)V", ref found);
        fg = FindJavaClass(pEnv, P + "formtypes/KFSFormTypeException", ref found);
        ff = GetJavaMethodId(pEnv, fg, "<init>", "(" + S + ")V", ref found);
        gd = FindJavaClass(pEnv, P + "licensing/KFSLicenseException", ref found);
        gc = GetJavaMethodId(pEnv, gd, "<init>", "(" + S + ")V", ref found);
        gt = FindJavaClass(pEnv, P + "release/KFSReleaseException", ref found);
        gs = GetJavaMethodId(pEnv, gt, "<init>", "(" + S + ")V", ref found);
        gf = FindJavaClass(pEnv, P + "security/KFSSecurityException", ref found);
        ge = GetJavaMethodId(pEnv, gf, "<init>", "(" + S + "I)V", ref found);
        ee = FindJavaClass(pEnv, P + "validation/KFSValidationException", ref found);
        ed = GetJavaMethodId(pEnv, ee, "<init>", "(" + S + "I)V", ref found);

        gj = FindJavaClass(pEnv, P + "security/KFSUser", ref found);
        gi = GetJavaMethodId(pEnv, gj, "<init>", securityObject, ref found);
        gh = FindJavaClass(pEnv, P + "security/KFSGroup", ref found);
        gg = GetJavaMethodId(pEnv, gh, "<init>", securityObject, ref found);
        du = GetJavaMethodId(pEnv, gj, "setProfileID", "(I)V", ref found);
        dv = GetJavaMethodId(pEnv, gj, "setUserID", "(" + S + ")V", ref found);
        ec = GetJavaMethodId(pEnv, gj, "getObjectID", "()" + S, ref found);
        dz = GetJavaMethodId(pEnv, gj, "getUserID", "()" + S, ref found);
        eb = GetJavaMethodId(pEnv, gj, "getName", "()" + S, ref found);
        ea = GetJavaMethodId(pEnv, gj, "getProfileID", "()I", ref found);
        dy = GetJavaMethodId(pEnv, gj, "isLinked", "()Z", ref found);
        dx = GetJavaMethodId(pEnv, gj, "isLocal", "()Z", ref found);

        gb = FindJavaClass(pEnv, P + "formtypes/KFSFormType", ref found);
        ga = GetJavaMethodId(pEnv, gb, "<init>", "(" + S + S + "Ljava/util/List;)V", ref found);
        fv = GetJavaMethodId(pEnv, gb, "setValidationAssemblyPath", "(" + S + ")V", ref found);
        fy = GetJavaMethodId(pEnv, gb, "getBatchClassName", "()" + S, ref found);
        fz = GetJavaMethodId(pEnv, gb, "getFormTypeName", "()" + S, ref found);
        fw = GetJavaMethodId(pEnv, gb, "getPages", "()Ljava/util/List;", ref found);
        fx = GetJavaMethodId(pEnv, gb, "getIndexFields", "()Ljava/util/List;", ref found);
        fu = FindJavaClass(pEnv, P + "formtypes/KFSFormTypeName", ref found);
        ft = GetJavaMethodId(pEnv, fu, "<init>", "(" + S + S + ")V", ref found);
        fl = FindJavaClass(pEnv, P + "formtypes/KFSFieldType", ref found);
        fk = GetJavaMethodId(pEnv, fl, "<init>", "(" + S + "Ljava/util/List;Z)V", ref found);
        fj = GetJavaMethodId(pEnv, fl, "setWidth", "(I)V", ref found);
        fi = GetJavaMethodId(pEnv, fl, "setScale", "(I)V", ref found);
        fh = GetJavaMethodId(pEnv, fl, "setLookupType", "(I)V", ref found);
        fs = FindJavaClass(pEnv, P + "formtypes/KFSIndexField", ref found);
        fr = GetJavaMethodId(pEnv, fs, "<init>", "(" + S + S + "ZZL" + P + "formtypes/KFSFieldType;Z)V", ref found);
        fm = GetJavaMethodId(pEnv, fs, "setDisplayLabel", "(" + S + ")V", ref found);
        fq = GetJavaMethodId(pEnv, fs, "getName", "()" + S, ref found);
        fp = GetJavaMethodId(pEnv, fs, "getValue", "()" + S, ref found);
        fo = GetJavaMethodId(pEnv, fs, "isBatchField", "()Z", ref found);

        // The validation inputs are only read, so their classes are looked up but not kept.
        _jclass* javaClass = FindJavaClass(pEnv, P + "validation/KFSIndexField", ref found);
        ew = GetJavaMethodId(pEnv, javaClass, "getName", "()" + S, ref found);
        ev = GetJavaMethodId(pEnv, javaClass, "getValue", "()" + S, ref found);
        ep = GetJavaMethodId(pEnv, FindJavaClass(pEnv, P + "validation/KFSFormValidationContext", ref found), "getIndexFields", pairs, ref found);
        eh = GetJavaMethodId(pEnv, FindJavaClass(pEnv, P + "validation/KFSFormValidationInput", ref found), "getIndexFields", pairs, ref found);
        javaClass = FindJavaClass(pEnv, P + "validation/KFSFieldValidationInput", ref found);
        ez = GetJavaMethodId(pEnv, javaClass, "getIndexFields", pairs, ref found);
        fa = GetJavaMethodId(pEnv, javaClass, "getCurrentIndexFieldName", "()" + S, ref found);
        em = FindJavaClass(pEnv, P + "validation/KFSFieldValidationInfo", ref found);
        el = GetJavaMethodId(pEnv, em, "<init>", "(" + S + S + "ZZZ)V", ref found);
        ek = GetJavaMethodId(pEnv, em, "addSuggestedValue", "(" + S + ")V", ref found);
        eu = FindJavaClass(pEnv, P + "validation/KFSFieldValidationResult", ref found);
        et = GetJavaMethodId(pEnv, eu, "<init>", "(Z" + S + "Z" + S + S + "ZI)V", ref found);
        es = GetJavaMethodId(pEnv, eu, "addPossibleIndexFieldValue", "(" + S + ")V", ref found);
        eg = FindJavaClass(pEnv, P + "validation/KFSFormValidationResult", ref found);
        ef = GetJavaMethodId(pEnv, eg, "<init>", "(Z" + S + S + S + ")V", ref found);
        if (!found) {
            return JNI_ERR;
        }
        Galtarix.KFSNative.AppDomainMarshaller.InitializeAppDomain();
        // Server library types that come back by value (an exception's ErrorCode) load from the
        // install's KFS folder.
        System.AppDomain.CurrentDomain.AssemblyResolve += Galtarix.KFSNative.AppDomainMarshaller.ResolveAssemblyPath;
        return JNI_VERSION_1_4;
    }

    private static unsafe _jclass* FindJavaClass(JNIEnv_* pEnv, string className, ref bool found) {
        _jclass* javaClass = null;
        fixed (byte* name = System.Text.Encoding.UTF8.GetBytes(className + "\0")) {
            found &= TryFindJavaClass(pEnv, &javaClass, (sbyte*)name);
        }
        return javaClass;
    }

    private static unsafe _jmethodID* GetJavaMethodId(JNIEnv_* pEnv, _jclass* javaClass, string methodName, string methodDescriptor, ref bool found) {
        _jmethodID* methodId = null;
        fixed (byte* name = System.Text.Encoding.UTF8.GetBytes(methodName + "\0"), descriptor = System.Text.Encoding.UTF8.GetBytes(methodDescriptor + "\0")) {
            found &= javaClass != null && TryGetJavaMethodId(pEnv, javaClass, &methodId, (sbyte*)name, (sbyte*)descriptor);
        }
        return methodId;
    }

    // The JNIEnv calls, each through the JVM's function table. The Call*/NewObject forms take
    // their Java arguments as a jvalue array, as the *A functions of jni.h do.

    internal static unsafe int oa(JNIEnv_* pEnv, _jstring* javaString) {
        return ((delegate*<JNIEnv_*, _jstring*, int>)pEnv->functions->GetStringLength)(pEnv, javaString);
    }

    internal static unsafe ushort* ob(JNIEnv_* pEnv, _jstring* javaString, nint isCopy) {
        return ((delegate*<JNIEnv_*, _jstring*, byte*, ushort*>)pEnv->functions->GetStringChars)(pEnv, javaString, (byte*)isCopy);
    }

    internal static unsafe void oc(JNIEnv_* pEnv, _jstring* javaString, ushort* javaChars) {
        ((delegate*<JNIEnv_*, _jstring*, ushort*, void>)pEnv->functions->ReleaseStringChars)(pEnv, javaString, javaChars);
    }

    /// <summary>A .NET string as a new Java string; null stays null.</summary>
    internal static unsafe _jstring* oi(JNIEnv_* pEnv, string text) {
        if (text == null) {
            return null;
        }
        fixed (char* chars = text) {
            return ((delegate*<JNIEnv_*, ushort*, int, _jstring*>)pEnv->functions->NewString)(pEnv, (ushort*)chars, text.Length);
        }
    }

    internal static unsafe _jclass* os(JNIEnv_* pEnv, sbyte* className) {
        return ((delegate*<JNIEnv_*, sbyte*, _jclass*>)pEnv->functions->FindClass)(pEnv, className);
    }

    internal static unsafe _jmethodID* ot(JNIEnv_* pEnv, _jclass* javaClass, sbyte* methodName, sbyte* methodDescriptor) {
        return ((delegate*<JNIEnv_*, _jclass*, sbyte*, sbyte*, _jmethodID*>)pEnv->functions->GetMethodID)(pEnv, javaClass, methodName, methodDescriptor);
    }

    internal static unsafe _jobject* ou(JNIEnv_* pEnv, _jobject* javaObject) {
        return ((delegate*<JNIEnv_*, _jobject*, _jobject*>)pEnv->functions->NewGlobalRef)(pEnv, javaObject);
    }

    internal static unsafe _jobject* po(JNIEnv_* pEnv, _jclass* javaClass, _jmethodID* constructor, params jvalue[] arguments) {
        fixed (jvalue* values = arguments) {
            return ((delegate*<JNIEnv_*, _jclass*, _jmethodID*, jvalue*, _jobject*>)pEnv->functions->NewObjectA)(pEnv, javaClass, constructor, values);
        }
    }

    internal static unsafe byte pp(JNIEnv_* pEnv, _jobject* javaObject, _jmethodID* method, params jvalue[] arguments) {
        fixed (jvalue* values = arguments) {
            return ((delegate*<JNIEnv_*, _jobject*, _jmethodID*, jvalue*, byte>)pEnv->functions->CallBooleanMethodA)(pEnv, javaObject, method, values);
        }
    }

    internal static unsafe void pq(JNIEnv_* pEnv, _jobject* javaObject, _jmethodID* method, params jvalue[] arguments) {
        fixed (jvalue* values = arguments) {
            ((delegate*<JNIEnv_*, _jobject*, _jmethodID*, jvalue*, void>)pEnv->functions->CallVoidMethodA)(pEnv, javaObject, method, values);
        }
    }

    internal static unsafe _jobject* pt(JNIEnv_* pEnv, _jobject* javaObject, _jmethodID* method, params jvalue[] arguments) {
        fixed (jvalue* values = arguments) {
            return ((delegate*<JNIEnv_*, _jobject*, _jmethodID*, jvalue*, _jobject*>)pEnv->functions->CallObjectMethodA)(pEnv, javaObject, method, values);
        }
    }

    internal static unsafe int pu(JNIEnv_* pEnv, _jobject* javaObject, _jmethodID* method, params jvalue[] arguments) {
        fixed (jvalue* values = arguments) {
            return ((delegate*<JNIEnv_*, _jobject*, _jmethodID*, jvalue*, int>)pEnv->functions->CallIntMethodA)(pEnv, javaObject, method, values);
        }
    }

    internal static unsafe int pf(JNIEnv_* pEnv, _jarray* javaArray) {
        return ((delegate*<JNIEnv_*, _jarray*, int>)pEnv->functions->GetArrayLength)(pEnv, javaArray);
    }

    internal static unsafe _jobject* pg(JNIEnv_* pEnv, _jobjectArray* javaArray, int index) {
        return ((delegate*<JNIEnv_*, _jobjectArray*, int, _jobject*>)pEnv->functions->GetObjectArrayElement)(pEnv, javaArray, index);
    }

    internal static unsafe sbyte* ph(JNIEnv_* pEnv, _jbyteArray* javaArray, nint isCopy) {
        return ((delegate*<JNIEnv_*, _jbyteArray*, byte*, sbyte*>)pEnv->functions->GetByteArrayElements)(pEnv, javaArray, (byte*)isCopy);
    }

    internal static unsafe void pi(JNIEnv_* pEnv, _jbyteArray* javaArray, sbyte* elements, int mode) {
        ((delegate*<JNIEnv_*, _jbyteArray*, sbyte*, int, void>)pEnv->functions->ReleaseByteArrayElements)(pEnv, javaArray, elements, mode);
    }

    internal static unsafe void nx(JNIEnv_* pEnv, _jobject* javaObject) {
        ((delegate*<JNIEnv_*, _jobject*, void>)pEnv->functions->DeleteLocalRef)(pEnv, javaObject);
    }

    internal static unsafe byte ny(JNIEnv_* pEnv, _jobject* javaObject, _jclass* javaClass) {
        return ((delegate*<JNIEnv_*, _jobject*, _jclass*, byte>)pEnv->functions->IsInstanceOf)(pEnv, javaObject, javaClass);
    }

    internal static unsafe int nw(JNIEnv_* pEnv, _jthrowable* javaThrowable) {
        return ((delegate*<JNIEnv_*, _jthrowable*, int>)pEnv->functions->Throw)(pEnv, javaThrowable);
    }
}
