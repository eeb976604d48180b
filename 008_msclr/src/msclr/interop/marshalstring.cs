/*
 * Defines two handles over native string memory: NativePointerHandle frees an sbyte buffer through
 * Module1.free, and UnicodeStringHandle allocates a UTF-16 copy of a managed string with
 * Marshal.StringToHGlobalUni and frees it with FreeHGlobal. Both use the dispose pattern: Dispose
 * frees the memory and suppresses the finalizer, and the finalizer frees it if Dispose was never
 * called. Both derive from context_node_base and implement IDisposable, so a marshal_context can
 * dispose them from its clean-up list.
 */
using System;
using System.Runtime.InteropServices;

namespace msclr.interop
{
   internal class NativePointerHandle : context_node_base, IDisposable
   {
      private unsafe sbyte* _ptr;

      private void Release()
      {
         FreePointer();
      }

      private unsafe void FreePointer()
      {
         if (_ptr != null)
         {
            Module1.free((void*)_ptr);
            // Clearing the pointer makes a second Dispose, or the finalizer after Dispose, skip
            // the free.
            _ptr = null;
         }
      }

      protected virtual void Dispose(bool disposing)
      {
         if (disposing)
         {
            Release();
         }
         else
         {
            FreePointer();
         }
      }

      ~NativePointerHandle()
      {
         Dispose(false);
      }

      public void Dispose()
      {
         Dispose(true);
         GC.SuppressFinalize(this);
      }
   }

   internal class UnicodeStringHandle : context_node_base, IDisposable
   {
      private IntPtr _ip;

      /// <summary>
      /// The new buffer's address is written through _to_object, so the caller's char* stays valid
      /// only until this handle is disposed.
      /// </summary>
      public unsafe UnicodeStringHandle(char** _to_object, string _from_object)
      {
         // The copy ends with a null character; a null string gives IntPtr.Zero, which FreeString
         // then skips.
         IntPtr ip = Marshal.StringToHGlobalUni(_from_object);
         _ip = ip;
         *_to_object = (char*)_ip.ToPointer();
      }

      private void Release()
      {
         FreeString();
      }

      private void FreeString()
      {
         // _ip is reset after freeing, so disposing more than once frees the buffer only once.
         if (_ip != IntPtr.Zero)
         {
            Marshal.FreeHGlobal(_ip);
            _ip = IntPtr.Zero;
         }
      }

      protected virtual void Dispose(bool disposing)
      {
         if (disposing)
         {
            Release();
         }
         else
         {
            FreeString();
         }
      }

      /// <summary>
      /// Frees the unmanaged buffer if the handle was never disposed.
      /// </summary>
      ~UnicodeStringHandle()
      {
         Dispose(false);
      }

      public void Dispose()
      {
         Dispose(true);
         GC.SuppressFinalize(this);
      }
   }
}
