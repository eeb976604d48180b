// Stand-in for the host JVM that runs the Java server and loads the bridge (008). It fills the
// function tables of jni.cs and works over a small managed model of Java objects: classes found by
// name, methods by name and descriptor, constructors that keep their arguments as fields, getters
// (getX, isX), setters (setX), adders (add to a List, addX to a list field), toArray, strings
// (.NET strings), arrays (object[] and sbyte[]), IsInstanceOf and a pending exception. A reference
// is a handle number into one table; the Java server's classes are in JavaServerClasses.cs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

public sealed class JavaClass
{
    public readonly string Name;
    public readonly JavaClass Super;
    internal readonly Dictionary<string, JavaMethod> Methods = new Dictionary<string, JavaMethod>();

    internal JavaClass(string name, JavaClass super)
    {
        Name = name;
        Super = super;
    }

    public bool IsSubclassOf(JavaClass other)
    {
        for (JavaClass c = this; c != null; c = c.Super)
            if (c == other)
                return true;
        return false;
    }

    internal JavaMethod FindMethod(string nameAndDescriptor)
    {
        for (JavaClass c = this; c != null; c = c.Super)
            if (c.Methods.TryGetValue(nameAndDescriptor, out JavaMethod method))
                return method;
        return null;
    }
}

internal sealed class JavaMethod
{
    internal string Name;
    /// <summary>Argument kinds from the descriptor: Z boolean, I int, L reference (objects and arrays).</summary>
    internal char[] Arguments;
    /// <summary>For a constructor, the fields that keep its arguments.</summary>
    internal string[] Fields;

    internal JavaMethod(string name, string descriptor, string[] fields)
    {
        Name = name;
        Fields = fields;
        var kinds = new List<char>();
        for (int i = 1; descriptor[i] != ')'; i++) {
            char kind = descriptor[i];
            while (descriptor[i] == '[')
                i++;
            if (descriptor[i] == 'L')
                i = descriptor.IndexOf(';', i);
            kinds.Add(kind == '[' ? 'L' : kind);
        }
        Arguments = kinds.ToArray();
    }
}

public sealed class JavaObject
{
    public readonly JavaClass Class;
    public readonly Dictionary<string, object> Fields = new Dictionary<string, object>();

    internal JavaObject(JavaClass javaClass)
    {
        Class = javaClass;
    }

    public object this[string field]
    {
        get { return Fields.TryGetValue(field, out object value) ? value : null; }
        set { Fields[field] = value; }
    }

    /// <summary>A list field (an ArrayList's elements by default), made empty on first use.</summary>
    public List<object> List(string field = "elements")
    {
        if (!(this[field] is List<object> elements))
            Fields[field] = elements = new List<object>();
        return elements;
    }

    /// <summary>Java's toString: a list as [a, b], another object as Name{field=value, ...}.</summary>
    public override string ToString()
    {
        if (Class.Name == "java/util/ArrayList")
            return Show(List());
        return Class.Name.Substring(Class.Name.LastIndexOf('/') + 1) + "{" + string.Join(", ", Fields.Select(f => f.Key + "=" + Show(f.Value))) + "}";
    }

    private static string Show(object value)
    {
        if (value == null || value is string || value is JavaObject)
            return value == null ? "null" : value.ToString();
        if (value is System.Collections.IEnumerable items)
            return "[" + string.Join(", ", items.Cast<object>().Select(Show)) + "]";
        return value is bool flag ? (flag ? "true" : "false") : value.ToString();
    }
}

public sealed unsafe partial class JavaVirtualMachine
{
    /// <summary>The machines made in this process; a table's reserved0 holds its machine's number.</summary>
    private static readonly List<JavaVirtualMachine> machines = new List<JavaVirtualMachine>();
    private readonly Dictionary<string, JavaClass> classes = new Dictionary<string, JavaClass>();
    private readonly List<object> references = new List<object> { null };
    private readonly List<JavaMethod> methods = new List<JavaMethod> { null };

    public readonly JNIEnv_* Env;
    public readonly JavaVM_* Vm;

    /// <summary>The exception that Java raises when the current native method returns.</summary>
    public JavaObject PendingException { get; set; }

    public JavaVirtualMachine()
    {
        machines.Add(this);
        void* self = (void*)machines.Count;
        var functions = (JNINativeInterface_*)Marshal.AllocHGlobal(sizeof(JNINativeInterface_));
        functions->reserved0 = self;
        functions->FindClass = (delegate*<JNIEnv_*, sbyte*, _jclass*>)&FindClass;
        functions->Throw = (delegate*<JNIEnv_*, _jthrowable*, int>)&Throw;
        functions->NewGlobalRef = (delegate*<JNIEnv_*, _jobject*, _jobject*>)&NewGlobalRef;
        functions->DeleteLocalRef = (delegate*<JNIEnv_*, _jobject*, void>)&DeleteLocalRef;
        functions->NewObjectA = (delegate*<JNIEnv_*, _jclass*, _jmethodID*, jvalue*, _jobject*>)&NewObjectA;
        functions->IsInstanceOf = (delegate*<JNIEnv_*, _jobject*, _jclass*, byte>)&IsInstanceOf;
        functions->GetMethodID = (delegate*<JNIEnv_*, _jclass*, sbyte*, sbyte*, _jmethodID*>)&GetMethodID;
        functions->CallObjectMethodA = (delegate*<JNIEnv_*, _jobject*, _jmethodID*, jvalue*, _jobject*>)&CallObjectMethodA;
        functions->CallBooleanMethodA = (delegate*<JNIEnv_*, _jobject*, _jmethodID*, jvalue*, byte>)&CallBooleanMethodA;
        functions->CallIntMethodA = (delegate*<JNIEnv_*, _jobject*, _jmethodID*, jvalue*, int>)&CallIntMethodA;
        functions->CallVoidMethodA = (delegate*<JNIEnv_*, _jobject*, _jmethodID*, jvalue*, void>)&CallVoidMethodA;
        functions->NewString = (delegate*<JNIEnv_*, ushort*, int, _jstring*>)&NewString;
        functions->GetStringLength = (delegate*<JNIEnv_*, _jstring*, int>)&GetStringLength;
        functions->GetStringChars = (delegate*<JNIEnv_*, _jstring*, byte*, ushort*>)&GetStringChars;
        functions->ReleaseStringChars = (delegate*<JNIEnv_*, _jstring*, ushort*, void>)&ReleaseStringChars;
        functions->GetArrayLength = (delegate*<JNIEnv_*, _jarray*, int>)&GetArrayLength;
        functions->GetObjectArrayElement = (delegate*<JNIEnv_*, _jobjectArray*, int, _jobject*>)&GetObjectArrayElement;
        functions->GetByteArrayElements = (delegate*<JNIEnv_*, _jbyteArray*, byte*, sbyte*>)&GetByteArrayElements;
        functions->ReleaseByteArrayElements = (delegate*<JNIEnv_*, _jbyteArray*, sbyte*, int, void>)&ReleaseByteArrayElements;
        Env = (JNIEnv_*)Marshal.AllocHGlobal(sizeof(JNIEnv_));
        Env->functions = functions;
        var invoke = (JNIInvokeInterface_*)Marshal.AllocHGlobal(sizeof(JNIInvokeInterface_));
        invoke->reserved0 = self;
        invoke->GetEnv = (delegate*<JavaVM_*, void**, int, int>)&GetEnv;
        Vm = (JavaVM_*)Marshal.AllocHGlobal(sizeof(JavaVM_));
        Vm->functions = invoke;
        DefineJavaServerClasses();
    }

    private void Define(string name, string super, string constructor, string constructorFields, params string[] methodSignatures)
    {
        var javaClass = new JavaClass(name, super == null ? null : classes[super]);
        if (constructor != null)
            javaClass.Methods["<init>" + constructor] = new JavaMethod("<init>", constructor, constructorFields.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
        foreach (string signature in methodSignatures) {
            int open = signature.IndexOf('(');
            javaClass.Methods[signature] = new JavaMethod(signature.Substring(0, open), signature.Substring(open), null);
        }
        classes[name] = javaClass;
    }

    // *** The Java server's side: references, objects and lists it passes to native methods.

    public _jobject* NewLocalRef(object value)
    {
        if (value == null)
            return null;
        references.Add(value);
        return (_jobject*)(references.Count - 1);
    }

    public object Deref(_jobject* reference)
    {
        return references[(int)reference];
    }

    /// <summary>Calls the class's constructor with these arguments.</summary>
    public JavaObject New(string className, params object[] arguments)
    {
        JavaClass javaClass = classes[className];
        JavaMethod constructor = javaClass.Methods.First(m => m.Value.Name == "<init>").Value;
        var javaObject = new JavaObject(javaClass);
        for (int i = 0; i < constructor.Fields.Length; i++)
            javaObject[constructor.Fields[i]] = arguments[i];
        return javaObject;
    }

    public JavaObject NewList(IEnumerable<object> elements)
    {
        JavaObject list = New("java/util/ArrayList");
        list.List().AddRange(elements);
        return list;
    }

    private object Invoke(JavaObject target, JavaMethod method, object[] arguments)
    {
        if (target == null)
            throw new NullReferenceException("JNI call of " + method.Name + " on a null reference");
        string name = method.Name;
        if (name == "toArray")
            return target.List().ToArray();
        if (name.StartsWith("add")) {
            target.List(name == "add" ? "elements" : char.ToLowerInvariant(name[3]) + name.Substring(4) + "s").Add(arguments[0]);
            return true;
        }
        if (name.StartsWith("set")) {
            target[char.ToLowerInvariant(name[3]) + name.Substring(4)] = arguments[0];
            return null;
        }
        int prefix = name.StartsWith("is") ? 2 : 3;
        return target[char.ToLowerInvariant(name[prefix]) + name.Substring(prefix + 1)];
    }

    // *** The JNI functions of the tables.

    private static JavaVirtualMachine Of(JNIEnv_* env)
    {
        return machines[(int)env->functions->reserved0 - 1];
    }

    private object[] Arguments(JavaMethod method, jvalue* values)
    {
        var arguments = new object[method.Arguments.Length];
        for (int i = 0; i < arguments.Length; i++)
            arguments[i] = method.Arguments[i] == 'Z' ? values[i].z != 0 : method.Arguments[i] == 'I' ? values[i].i : Deref(values[i].l);
        return arguments;
    }

    private object Call(_jobject* target, _jmethodID* methodId, jvalue* values)
    {
        JavaMethod method = methods[(int)methodId];
        return Invoke((JavaObject)Deref(target), method, Arguments(method, values));
    }

    /// <summary>
    /// The version argument is ignored and 0 is returned every time, along with this machine's
    /// environment, whereas a real JVM's GetEnv gives JNI_EVERSION for a version it does not
    /// support and JNI_EDETACHED on a thread that is not attached.
    /// </summary>
    private static int GetEnv(JavaVM_* vm, void** env, int version)
    {
        *env = machines[(int)vm->functions->reserved0 - 1].Env;
        return 0;
    }

    /// <summary>
    /// A class that is not defined gives null with no pending exception, while a real JVM's
    /// FindClass also throws NoClassDefFoundError.
    /// </summary>
    private static _jclass* FindClass(JNIEnv_* env, sbyte* name)
    {
        JavaVirtualMachine vm = Of(env);
        return vm.classes.TryGetValue(Marshal.PtrToStringAnsi(new IntPtr(name)), out JavaClass javaClass) ? vm.NewLocalRef(javaClass) : null;
    }

    private static int Throw(JNIEnv_* env, _jthrowable* throwable)
    {
        Of(env).PendingException = (JavaObject)Of(env).Deref(throwable);
        return 0;
    }

    private static _jobject* NewGlobalRef(JNIEnv_* env, _jobject* reference)
    {
        return Of(env).NewLocalRef(Of(env).Deref(reference));
    }

    private static void DeleteLocalRef(JNIEnv_* env, _jobject* reference)
    {
        Of(env).references[(int)reference] = null;
    }

    private static _jobject* NewObjectA(JNIEnv_* env, _jclass* javaClass, _jmethodID* constructorId, jvalue* values)
    {
        JavaVirtualMachine vm = Of(env);
        JavaMethod constructor = vm.methods[(int)constructorId];
        var javaObject = new JavaObject((JavaClass)vm.Deref(javaClass));
        object[] arguments = vm.Arguments(constructor, values);
        for (int i = 0; i < arguments.Length; i++)
            javaObject[constructor.Fields[i]] = arguments[i];
        return vm.NewLocalRef(javaObject);
    }

    private static byte IsInstanceOf(JNIEnv_* env, _jobject* reference, _jclass* javaClass)
    {
        object value = Of(env).Deref(reference);
        return (byte)(value == null || ((JavaObject)value).Class.IsSubclassOf((JavaClass)Of(env).Deref(javaClass)) ? 1 : 0);
    }

    /// <summary>
    /// A method that is not found gives null with no pending exception, whereas a real JVM's
    /// GetMethodID also throws NoSuchMethodError.
    /// </summary>
    private static _jmethodID* GetMethodID(JNIEnv_* env, _jclass* javaClass, sbyte* name, sbyte* signature)
    {
        JavaVirtualMachine vm = Of(env);
        JavaMethod method = ((JavaClass)vm.Deref(javaClass)).FindMethod(Marshal.PtrToStringAnsi(new IntPtr(name)) + Marshal.PtrToStringAnsi(new IntPtr(signature)));
        if (method == null)
            return null;
        vm.methods.Add(method);
        return (_jmethodID*)(vm.methods.Count - 1);
    }

    private static _jobject* CallObjectMethodA(JNIEnv_* env, _jobject* target, _jmethodID* methodId, jvalue* values)
    {
        return Of(env).NewLocalRef(Of(env).Call(target, methodId, values));
    }

    private static byte CallBooleanMethodA(JNIEnv_* env, _jobject* target, _jmethodID* methodId, jvalue* values)
    {
        return (byte)((bool)Of(env).Call(target, methodId, values) ? 1 : 0);
    }

    private static int CallIntMethodA(JNIEnv_* env, _jobject* target, _jmethodID* methodId, jvalue* values)
    {
        return (int)Of(env).Call(target, methodId, values);
    }

    private static void CallVoidMethodA(JNIEnv_* env, _jobject* target, _jmethodID* methodId, jvalue* values)
    {
        Of(env).Call(target, methodId, values);
    }

    private static _jstring* NewString(JNIEnv_* env, ushort* chars, int length)
    {
        return Of(env).NewLocalRef(new string((char*)chars, 0, length));
    }

    private static int GetStringLength(JNIEnv_* env, _jstring* text)
    {
        return ((string)Of(env).Deref(text)).Length;
    }

    private static ushort* GetStringChars(JNIEnv_* env, _jstring* text, byte* isCopy)
    {
        if (isCopy != null)
            *isCopy = 1;
        return (ushort*)Marshal.StringToHGlobalUni((string)Of(env).Deref(text));
    }

    private static void ReleaseStringChars(JNIEnv_* env, _jstring* text, ushort* chars)
    {
        Marshal.FreeHGlobal(new IntPtr(chars));
    }

    private static int GetArrayLength(JNIEnv_* env, _jarray* array)
    {
        return ((Array)Of(env).Deref(array)).Length;
    }

    /// <summary>
    /// An index out of range throws a .NET IndexOutOfRangeException here, where a real JVM sets a
    /// pending ArrayIndexOutOfBoundsException instead.
    /// </summary>
    private static _jobject* GetObjectArrayElement(JNIEnv_* env, _jobjectArray* array, int index)
    {
        return Of(env).NewLocalRef(((object[])Of(env).Deref(array))[index]);
    }

    private static sbyte* GetByteArrayElements(JNIEnv_* env, _jbyteArray* array, byte* isCopy)
    {
        var bytes = (sbyte[])Of(env).Deref(array);
        var copy = (sbyte*)Marshal.AllocHGlobal(bytes.Length + 1);
        for (int i = 0; i < bytes.Length; i++)
            copy[i] = bytes[i];
        if (isCopy != null)
            *isCopy = 1;
        return copy;
    }

    /// <summary>Mode 0 copies back and frees, 1 (JNI_COMMIT) copies back, 2 (JNI_ABORT) frees.</summary>
    private static void ReleaseByteArrayElements(JNIEnv_* env, _jbyteArray* array, sbyte* elements, int mode)
    {
        var bytes = (sbyte[])Of(env).Deref(array);
        if (mode != 2)
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] = elements[i];
        if (mode != 1)
            Marshal.FreeHGlobal(new IntPtr(elements));
    }
}
