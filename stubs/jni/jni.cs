// Stand-in for jni.h, the C interface of the JVM that loads the bridge: the reference types the
// bridge uses (jstring, jclass, ... are all jobject, as C++ converts them implicitly), jvalue for the
// Call*MethodA / NewObjectA argument arrays, and function tables holding only the JNI functions that
// 008's wrappers and JNI_OnLoad call. JavaVirtualMachine (JavaVirtualMachine.cs) fills the tables.
global using _jstring = _jobject;
global using _jclass = _jobject;
global using _jthrowable = _jobject;
global using _jarray = _jobject;
global using _jbyteArray = _jobject;
global using _jobjectArray = _jobject;

using System.Runtime.InteropServices;

/// <summary>An opaque reference: its address is the JVM's handle number.</summary>
public struct _jobject
{
}

public struct _jmethodID
{
}

[StructLayout(LayoutKind.Explicit, Size = 8)]
public unsafe struct jvalue
{
    [FieldOffset(0)] public byte z;
    [FieldOffset(0)] public int i;
    [FieldOffset(0)] public _jobject* l;

    public static implicit operator jvalue(byte value) { return new jvalue { z = value }; }
    public static implicit operator jvalue(int value) { return new jvalue { i = value }; }
    public static implicit operator jvalue(_jobject* value) { return new jvalue { l = value }; }
}

/// <summary>The JNI functions, each a managed function pointer of the type noted beside it (Mono
/// cannot lay out function-pointer-typed fields, so they are stored as void*).</summary>
public unsafe struct JNINativeInterface_
{
    /// <summary>The JVM's own slot: the number of the JavaVirtualMachine behind this table.</summary>
    public void* reserved0;
    public void* FindClass; // delegate*<JNIEnv_*, sbyte*, _jclass*>
    public void* Throw; // delegate*<JNIEnv_*, _jthrowable*, int>
    public void* NewGlobalRef; // delegate*<JNIEnv_*, _jobject*, _jobject*>
    public void* DeleteLocalRef; // delegate*<JNIEnv_*, _jobject*, void>
    public void* NewObjectA; // delegate*<JNIEnv_*, _jclass*, _jmethodID*, jvalue*, _jobject*>
    public void* IsInstanceOf; // delegate*<JNIEnv_*, _jobject*, _jclass*, byte>
    public void* GetMethodID; // delegate*<JNIEnv_*, _jclass*, sbyte*, sbyte*, _jmethodID*>
    public void* CallObjectMethodA; // delegate*<JNIEnv_*, _jobject*, _jmethodID*, jvalue*, _jobject*>
    public void* CallBooleanMethodA; // delegate*<JNIEnv_*, _jobject*, _jmethodID*, jvalue*, byte>
    public void* CallIntMethodA; // delegate*<JNIEnv_*, _jobject*, _jmethodID*, jvalue*, int>
    public void* CallVoidMethodA; // delegate*<JNIEnv_*, _jobject*, _jmethodID*, jvalue*, void>
    public void* NewString; // delegate*<JNIEnv_*, ushort*, int, _jstring*>
    public void* GetStringLength; // delegate*<JNIEnv_*, _jstring*, int>
    public void* GetStringChars; // delegate*<JNIEnv_*, _jstring*, byte*, ushort*>
    public void* ReleaseStringChars; // delegate*<JNIEnv_*, _jstring*, ushort*, void>
    public void* GetArrayLength; // delegate*<JNIEnv_*, _jarray*, int>
    public void* GetObjectArrayElement; // delegate*<JNIEnv_*, _jobjectArray*, int, _jobject*>
    public void* GetByteArrayElements; // delegate*<JNIEnv_*, _jbyteArray*, byte*, sbyte*>
    public void* ReleaseByteArrayElements; // delegate*<JNIEnv_*, _jbyteArray*, sbyte*, int, void>
}

public unsafe struct JNIEnv_
{
    public JNINativeInterface_* functions;
}

public unsafe struct JNIInvokeInterface_
{
    public void* reserved0;
    public void* GetEnv; // delegate*<JavaVM_*, void**, int, int>
}

public unsafe struct JavaVM_
{
    public JNIInvokeInterface_* functions;
}
