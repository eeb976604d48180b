// Stand-in for the classes of the Java server (com.galtarix.avalin.library.kfsnative.*) that the
// bridge reads and builds, as the stand-in JVM knows them: each with its constructor (descriptor and
// the fields keeping the arguments) and the methods called through JNI. The server itself is not
// part of this code; the names and descriptors are those the bridge's native methods need.
public sealed partial class JavaVirtualMachine
{
    public const string Package = "com/galtarix/avalin/library/kfsnative/";
    private const string S = "Ljava/lang/String;";

    private void DefineJavaServerClasses()
    {
        const string exception = Package + "KFSNativeException";
        const string securityObject = "(" + S + S + S + "ZZZZ)V", securityFields = "objectID,name,description,linked,local,admin,adminUtil";
        const string pairs = "[L" + Package + "validation/KFSIndexField;";
        Define("java/lang/Object", null, "()V", "");
        // ArrayList derives straight from Object here and no java/util/List class is defined, so
        // FindClass of java/util/List gives null, whereas in Java ArrayList implements List.
        Define("java/util/ArrayList", "java/lang/Object", "()V", "", "add(Ljava/lang/Object;)Z", "toArray()[Ljava/lang/Object;");
        // Exception derives straight from Object and defines no getMessage, so GetMethodID for
        // getMessage gives null and no Throwable class exists, whereas in Java Exception extends
        // Throwable, which provides getMessage.
        Define("java/lang/Exception", "java/lang/Object", "(" + S + ")V", "message");
        Define(exception, "java/lang/Exception", "(" + S + ")V", "message", "setNativeStack(Ljava/util/List;)V");
        Define(Package + "KFSNativeStackFrame", "java/lang/Object", "(" + S + S + S + "I)V", "type,method,file,line");
        Define(Package + "formtypes/KFSFormTypeException", exception, "(" + S + ")V", "message");
        Define(Package + "licensing/KFSLicenseException", exception, "(" + S + ")V", "message");
        Define(Package + "release/KFSReleaseException", exception, "(" + S + ")V", "message");
        Define(Package + "security/KFSSecurityException", exception, "(" + S + "I)V", "message,errorCode");
        Define(Package + "validation/KFSValidationException", exception, "(" + S + "I)V", "message,errorCode");

        Define(Package + "security/KFSSecurityObject", "java/lang/Object", null, null,
            "getObjectID()" + S, "getUserID()" + S, "getName()" + S, "getProfileID()I", "isLinked()Z", "isLocal()Z",
            "setProfileID(I)V", "setUserID(" + S + ")V");
        Define(Package + "security/KFSUser", Package + "security/KFSSecurityObject", securityObject, securityFields);
        Define(Package + "security/KFSGroup", Package + "security/KFSSecurityObject", securityObject, securityFields);

        Define(Package + "formtypes/KFSFormType", "java/lang/Object", "(" + S + S + "Ljava/util/List;)V", "batchClassName,formTypeName,indexFields",
            "setValidationAssemblyPath(" + S + ")V", "getBatchClassName()" + S, "getFormTypeName()" + S,
            "getPages()Ljava/util/List;", "getIndexFields()Ljava/util/List;");
        Define(Package + "formtypes/KFSFormTypeName", "java/lang/Object", "(" + S + S + ")V", "batchClassName,formTypeName");
        Define(Package + "formtypes/KFSFieldType", "java/lang/Object", "(" + S + "Ljava/util/List;Z)V", "dataType,valuesChoices,forceMatch",
            "setWidth(I)V", "setScale(I)V", "setLookupType(I)V");
        Define(Package + "formtypes/KFSIndexField", "java/lang/Object", "(" + S + S + "ZZL" + Package + "formtypes/KFSFieldType;Z)V",
            "name,defaultValue,required,hidden,fieldType,batchField",
            "setDisplayLabel(" + S + ")V", "getName()" + S, "getValue()" + S, "isBatchField()Z");

        Define(Package + "validation/KFSIndexField", "java/lang/Object", "(" + S + S + ")V", "name,value", "getName()" + S, "getValue()" + S);
        Define(Package + "validation/KFSFormValidationContext", "java/lang/Object", "(" + pairs + ")V", "indexFields", "getIndexFields()" + pairs);
        Define(Package + "validation/KFSFieldValidationInput", "java/lang/Object", "(" + S + pairs + ")V", "currentIndexFieldName,indexFields",
            "getCurrentIndexFieldName()" + S, "getIndexFields()" + pairs);
        Define(Package + "validation/KFSFormValidationInput", "java/lang/Object", "(" + pairs + ")V", "indexFields", "getIndexFields()" + pairs);
        Define(Package + "validation/KFSFieldValidationInfo", "java/lang/Object", "(" + S + S + "ZZZ)V", "name,value,readOnly,validated,selectOnly",
            "addSuggestedValue(" + S + ")V");
        Define(Package + "validation/KFSFieldValidationResult", "java/lang/Object", "(Z" + S + "Z" + S + S + "ZI)V",
            "valid,errorDescription,readOnly,indexFieldName,indexFieldValue,selectOnly,errorCode",
            "addPossibleIndexFieldValue(" + S + ")V");
        Define(Package + "validation/KFSFormValidationResult", "java/lang/Object", "(Z" + S + S + S + ")V",
            "valid,errorDescription,indexFieldName,indexFieldValue");
    }
}
