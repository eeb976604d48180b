/*
 * marshal_context keeps the objects made while marshalling strings in _clean_up_list and, when it
 * is disposed, disposes each entry that implements IDisposable. context_node_base is the base of
 * the handle types and holds a static flag that is set to true.
 */
using System;
using System.Collections.Generic;

namespace msclr.interop
{
   internal class context_node_base
   {
      public static bool _Needs_Context = true;
   }

   internal partial class marshal_context : IDisposable
   {
      public unsafe char* MarshalString(string* _from)
      {
         // The clean-up list goes to the helper, so anything it records there is freed when this
         // context is disposed.
         char* _to = MarshalHelper.marshal_as(_from, _clean_up_list);
         return _to;
      }

      internal readonly LinkedList<object> _clean_up_list = new LinkedList<object>();

      private void clean_up()
      {
         // Entries are not removed after disposal, so a second Dispose disposes them again; the
         // handle types tolerate this.
         foreach (object d in _clean_up_list)
         {
            IDisposable disposable = d as IDisposable;
            if (disposable != null)
               disposable.Dispose();
         }
      }

      /// <summary>
      /// With disposing false nothing is freed here.
      /// </summary>
      protected virtual void Dispose(bool disposing)
      {
         if (disposing)
         {
            this.clean_up();
         }
      }

      public void Dispose()
      {
         Dispose(true);
         GC.SuppressFinalize(this);
      }

      public partial class MarshalHelper
      {
      }
   }
}
