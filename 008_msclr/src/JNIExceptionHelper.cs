/*
 * Turns a CLI exception into a Java exception thrown through JNI. Each ThrowJavaException overload
 * builds the Java object from the exception message, one also passing an error code to the
 * constructor, and, if that object is an instance of Module1.NativeExceptionClass, calls
 * SetNativeStack before throwing. SetNativeStack fills a Java list with frame objects, made by
 * AddFrame, then hands the list to the Java exception. The frames come from a KFSException's own
 * Frames when there are any, otherwise from a StackTrace of the CLI exception.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using Galtarix.IKFSLib;
using Galtarix.IKFSLib.Diagnostics;
using Galtarix.KFSNative;

internal static class JNIExceptionHelper
{
    public static unsafe void SetNativeStack(JNIEnv_* pEnv, _jobject* jThrowable, Exception e)
    {
        // Every frame added below goes into this one Java list, which is passed to the exception
        // at the end.
        _jobject* frameList = Module1.CreateJavaList(pEnv);
        var kfse = e as KFSException;

        // A KFSException carries its own frame records, so these are used in place of the CLI
        // stack trace.
        if (kfse != null)
        {
            foreach (var frame in kfse.Frames)
            {
                AddFrame(pEnv, frameList, frame.Type, frame.Method, frame.File, frame.Line);
            }
        }
        else
        {
            // Passing true asks for file and line data; where none is available, GetFileName gives
            // null and GetFileLineNumber gives 0.
            var st = new StackTrace(e, true);
            var frames = st.GetFrames();

            for (int i = 0; i < frames.Length; ++i)
            {
                var sf = frames[i];

                // Methods with no declaring type get an empty type name; frames with no method
                // (as Mono gives for a trace that crossed from another AppDomain) get empty names.
                var method = sf.GetMethod();
                String cliType = method == null || method.DeclaringType == null ? "" : method.DeclaringType.FullName;
                // Path.GetFileName strips the folders, e.g. "C:\src\Foo.cs" becomes "Foo.cs"; a
                // null file name stays null.
                AddFrame(pEnv, frameList, cliType, method == null ? "" : method.Name, Path.GetFileName(sf.GetFileName()), sf.GetFileLineNumber());
            }
        }

        // The list is handed over only after all frames are added.
        Module1.CallVoidMethod(pEnv, jThrowable, Module1.NativeExceptionSetNativeStack, frameList);
    }

    /// <summary>
    /// Adds one Java stack frame to the frame list.
    /// </summary>
    private static unsafe void AddFrame(JNIEnv_* pEnv, _jobject* frameList, string type, string method, string file, int line)
    {
        _jstring* javaType = Module1.NewString(pEnv, type);
        _jstring* javaMethod = Module1.NewString(pEnv, method);
        _jstring* javaFile = Module1.NewString(pEnv, file);

        // The line number is passed as a Java int next to the three strings.
        _jthrowable* exceptionFrame = (_jthrowable*)Module1.NewObject(pEnv, Module1.StackFrameClass, Module1.StackFrameConstructor, javaType, javaMethod, javaFile, line);

        // The boolean result of the list's add method is not used.
        Module1.CallBooleanMethod(pEnv, frameList, Module1.ArrayListAdd, (_jobject*)exceptionFrame);

        // Each frame object and its strings are released after it is added, so a long trace
        // does not use up the JNI local reference table.
        Module1.DeleteLocalRef(pEnv, (_jobject*)exceptionFrame);
        Module1.DeleteLocalRef(pEnv, (_jobject*)javaType);
        Module1.DeleteLocalRef(pEnv, (_jobject*)javaMethod);
        Module1.DeleteLocalRef(pEnv, (_jobject*)javaFile);
    }

    /// <summary>
    /// The Java constructor given here must take a message string and an int error code, in that
    /// order.
    /// </summary>
    public static unsafe void ThrowJavaException(JNIEnv_* pEnv, _jclass* javaExceptionClass, _jmethodID* javaExceptionConstructor, Exception cliException, int errorCode)
    {
        _jstring* message = Module1.NewString(pEnv, cliException.Message);
        _jthrowable* ex = (_jthrowable*)Module1.NewObject(pEnv, javaExceptionClass, javaExceptionConstructor, message, errorCode);

        // Only exceptions of the native exception class or a subclass get the CLI stack attached;
        // others are thrown with just the message.
        if (Module1.JByteToBool(Module1.IsInstanceOf(pEnv, (_jobject*)ex, Module1.NativeExceptionClass)))
        {
            SetNativeStack(pEnv, (_jobject*)ex, cliException);
        }

        Module1.Throw(pEnv, ex);
    }

    /// <summary>
    /// Same steps as the overload above, for a constructor that takes only the message string.
    /// </summary>
    public static unsafe void ThrowJavaException(JNIEnv_* pEnv, _jclass* javaExceptionClass, _jmethodID* javaExceptionConstructor, Exception cliException)
    {
        _jstring* message = Module1.NewString(pEnv, cliException.Message);
        _jthrowable* ex = (_jthrowable*)Module1.NewObject(pEnv, javaExceptionClass, javaExceptionConstructor, message);

        if (Module1.JByteToBool(Module1.IsInstanceOf(pEnv, (_jobject*)ex, Module1.NativeExceptionClass)))
        {
            SetNativeStack(pEnv, (_jobject*)ex, cliException);
        }

        Module1.Throw(pEnv, ex);
    }
}
