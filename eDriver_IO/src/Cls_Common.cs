/*
 * Declares the pointer-and-flag callback type passed to the native callback-registration imports.
 */
using System;

namespace eDriver_IO
{
    public static class Cls_Common
    {
        // 定义委托
        public delegate void CallbackDelegate(IntPtr p, int flag);
    }
}
