// Stand-in for xLua (Tencent's Lua binding): the native Lua API (XLua.LuaDLL.Lua) that the generated
// wrappers call. There is no Lua runtime: a state (any IntPtr) is a managed value stack, indexed as Lua
// does (1 is the bottom, -1 the top). Numbers are double or long (int64), strings string, booleans bool,
// nil null; anything else is a C# object (userdata).
using System;
using System.Collections.Generic;
using System.Globalization;

namespace XLua.LuaDLL
{
    public delegate int lua_CSFunction(IntPtr L);

    public static class Lua
    {
        private static readonly Dictionary<IntPtr, List<object>> stacks = new Dictionary<IntPtr, List<object>>();

        private static List<object> Stack(IntPtr L)
        {
            if (!stacks.TryGetValue(L, out List<object> stack))
                stacks[L] = stack = new List<object>();
            return stack;
        }

        internal static object Get(IntPtr L, int index)
        {
            List<object> stack = Stack(L);
            int i = index > 0 ? index - 1 : stack.Count + index;
            return i >= 0 && i < stack.Count ? stack[i] : null;
        }

        internal static void Push(IntPtr L, object value)
        {
            Stack(L).Add(value);
        }

        public static int lua_gettop(IntPtr L)
        {
            return Stack(L).Count;
        }

        // Sets the top: drops values above it, or fills with nil up to it (0 empties the stack).
        public static void lua_settop(IntPtr L, int index)
        {
            List<object> stack = Stack(L);
            int top = index >= 0 ? index : stack.Count + index + 1;
            if (stack.Count > top) stack.RemoveRange(top, stack.Count - top);
            while (stack.Count < top) stack.Add(null);
        }

        public static LuaTypes lua_type(IntPtr L, int index)
        {
            object value = Get(L, index);
            if (value == null) return LuaTypes.LUA_TNIL;
            if (value is bool) return LuaTypes.LUA_TBOOLEAN;
            if (value is double || value is long) return LuaTypes.LUA_TNUMBER;
            if (value is string) return LuaTypes.LUA_TSTRING;
            return LuaTypes.LUA_TUSERDATA;
        }

        public static bool lua_isnil(IntPtr L, int index)
        {
            return Get(L, index) == null;
        }

        public static bool lua_isint64(IntPtr L, int index)
        {
            return Get(L, index) is long;
        }

        // Lua truth: everything but nil and false.
        public static bool lua_toboolean(IntPtr L, int index)
        {
            object value = Get(L, index);
            return value != null && !(value is bool b && !b);
        }

        public static double lua_tonumber(IntPtr L, int index)
        {
            object value = Get(L, index);
            if (value is double d) return d;
            if (value is long l) return l;
            if (value is string s && double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out double parsed)) return parsed;
            return 0;
        }

        public static int xlua_tointeger(IntPtr L, int index)
        {
            return (int)lua_toint64(L, index);
        }

        public static long lua_toint64(IntPtr L, int index)
        {
            return Get(L, index) is long l ? l : (long)lua_tonumber(L, index);
        }

        public static string lua_tostring(IntPtr L, int index)
        {
            object value = Get(L, index);
            if (value is string s) return s;
            if (value is double d) return d.ToString(CultureInfo.InvariantCulture);
            if (value is long l) return l.ToString(CultureInfo.InvariantCulture);
            return null;
        }

        public static void lua_pushboolean(IntPtr L, bool value)
        {
            Push(L, value);
        }

        public static void lua_pushint64(IntPtr L, long value)
        {
            Push(L, value);
        }

        public static void lua_pushstring(IntPtr L, string value)
        {
            Push(L, value);
        }

        // Raises a Lua error; here it reaches whoever called the function as an exception.
        public static int luaL_error(IntPtr L, string message)
        {
            throw new InvalidOperationException(message);
        }
    }
}
