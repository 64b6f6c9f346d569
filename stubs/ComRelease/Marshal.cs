// Part of the stand-in for the Lotus Notes/Domino COM API (not the real product), written from the callers in src/.
//
// Why this file exists: src/ calls Marshal.ReleaseComObject 206 times on the Notes objects, often inside loops
// whose catch is outside the loop. The Notes objects are now managed stand-ins, not COM objects, and the real
// Marshal.ReleaseComObject throws ArgumentException for those (Mono always does), so every view would stop after
// its first document. Compiled into the program, this class takes the place of System.Runtime.InteropServices.Marshal
// for the program's own code (a type of the compilation wins over the framework's, warning CS0436), without
// touching those lines. It has only the four members the code calls:
// ReleaseComObject releases a real COM object as before and does nothing (returns 0) for null or any other object;
// the BSTR members hand over to the framework's Marshal (reached by reflection, since its name is this one's).
using System.Reflection;

namespace System.Runtime.InteropServices
{
    internal static class Marshal
    {
        private static readonly Type s_real = typeof(object).Assembly.GetType("System.Runtime.InteropServices.Marshal", true);

        private static object CallReal(string name, Type argType, object arg)
        {
            try
            {
                return s_real.GetMethod(name, BindingFlags.Public | BindingFlags.Static, null, new[] { argType }, null)
                    .Invoke(null, new[] { arg });
            }
            catch (TargetInvocationException ex)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }

        public static int ReleaseComObject(object o)
        {
            return o != null && o.GetType().IsCOMObject ? (int)CallReal("ReleaseComObject", typeof(object), o) : 0;
        }

        public static IntPtr StringToBSTR(string s)
        {
            return (IntPtr)CallReal("StringToBSTR", typeof(string), s);
        }

        public static string PtrToStringBSTR(IntPtr ptr)
        {
            return (string)CallReal("PtrToStringBSTR", typeof(IntPtr), ptr);
        }

        public static void FreeBSTR(IntPtr ptr)
        {
            CallReal("FreeBSTR", typeof(IntPtr), ptr);
        }
    }
}
