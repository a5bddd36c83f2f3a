/*
 * Exposes the TweenRotation component to Lua scripts under xLua. `__Register` binds method, getter
 * and setter callbacks to the type's metatables, along with a constructor and a static `Begin`.
 * Each callback follows one pattern. It finds the ObjectTranslator for the Lua state and reads the
 * target object from stack slot 1, then reads the arguments from the next slots. It calls into C#
 * and pushes any result back. Every callback turns a thrown C# exception into a Lua error carrying
 * the exception text, so the error never crosses the native boundary.
 */
using UnityEngine;
using System;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua.CSObjectWrap
{
    public class TweenRotationWrap
    {
        
		/// <summary>
		/// Must run once per Lua state before scripts touch TweenRotation, since every callback
		/// below reaches the translator through the same state pointer.
		/// </summary>
		public static void __Register(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(TweenRotation);
			// The 5, 4 and 3 here equal the five methods, four getters and three setters
			// registered below, so adding or removing a registration means changing these counts
			// too.
			XLua.Utils.BeginObjectRegister(type, L, translator, 0, 5, 4, 3);
			
			XLua.Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetStartToCurrentValue", _m_SetStartToCurrentValue);
			XLua.Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetEndToCurrentValue", _m_SetEndToCurrentValue);
			XLua.Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetActive", _m_SetActive);
			XLua.Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetAllChildsActive", _m_SetAllChildsActive);
			XLua.Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetChildsActive", _m_SetChildsActive);
			
			
			// Four getters but only three setters follow: cachedTransform gets no setter
			// registration here.
			XLua.Utils.RegisterFunc(L, Utils.GETTER_IDX, "cachedTransform", _g_get_cachedTransform);
            XLua.Utils.RegisterFunc(L, Utils.GETTER_IDX, "value", _g_get_value);
            XLua.Utils.RegisterFunc(L, Utils.GETTER_IDX, "from", _g_get_from);
            XLua.Utils.RegisterFunc(L, Utils.GETTER_IDX, "to", _g_get_to);
            
			// The setter for value takes a Quaternion, while the setters for from and to take
			// Vector3, so Lua code must pass different shapes to them.
			XLua.Utils.RegisterFunc(L, Utils.SETTER_IDX, "value", _s_set_value);
            XLua.Utils.RegisterFunc(L, Utils.SETTER_IDX, "from", _s_set_from);
            XLua.Utils.RegisterFunc(L, Utils.SETTER_IDX, "to", _s_set_to);
            
			XLua.Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

            // `__CreateInstance` becomes the handler for calling the class table from Lua; `Begin`
            // is then attached to that class table rather than to instances.
            XLua.Utils.BeginClassRegister(type, L, __CreateInstance, 2, 0, 0);
			XLua.Utils.RegisterFunc(L, XLua.Utils.CLS_IDX, "Begin", _m_Begin_xlua_st_);
            
			
            
			XLua.Utils.EndClassRegister(type, L, translator);
        }

        
        
        /// <summary>
        /// Builds a TweenRotation with the parameterless constructor when Lua calls the class
        /// table.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(System.IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // The only accepted stack depth is exactly one slot, so any extra argument falls
                // through to the invalid-arguments error below.
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    
                    TweenRotation gen_ret = new TweenRotation();
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                // The full exception text, including its stack trace from ToString, becomes the
                // Lua error message.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to TweenRotation constructor!");
            
        }
        
        
        /// <summary>
        /// Static call taking a GameObject, a duration and a target Quaternion, with no
        /// argument-count check: each slot is read in turn and the new tween is pushed as the
        /// single result.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Begin_xlua_st_(System.IntPtr L)
        {
            try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
                
                {
                    // A cast failure here throws and is caught below, so a wrong slot-1 type
                    // surfaces as a Lua error.
                    UnityEngine.GameObject go = (UnityEngine.GameObject)translator.GetObject(L, 1, typeof(UnityEngine.GameObject));
                    // Under Lua's rules lua_tonumber yields 0 for a value that is not a number, so
                    // a missing duration arrives as 0 rather than raising an error.
                    float duration = (float)LuaAPI.lua_tonumber(L, 2);
                    // The translator fills the Quaternion from slot 3 through an out parameter,
                    // since the value is a struct.
                    UnityEngine.Quaternion value;translator.Get(L, 3, out value);
                    
                    TweenRotation gen_ret = TweenRotation.Begin( go, duration, value );
                    translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
                
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        /// <summary>
        /// Method callbacks read the instance from slot 1, which Lua's colon-call syntax fills with
        /// the receiver.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetStartToCurrentValue(System.IntPtr L)
        {
            try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				
            
                // FastGetCSObj returns an object, and the cast throws InvalidCastException when
                // slot 1 holds something other than a TweenRotation; the catch below reports that
                // as a Lua error.
                var gen_to_be_invoked = (TweenRotation)translator.FastGetCSObj(L, 1);
            
                
                {
                    
                    gen_to_be_invoked.SetStartToCurrentValue(  );
                    
                    
                    
                    // Returning 0 tells Lua that the call produced no results.
                    return 0;
                }
                
                
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetEndToCurrentValue(System.IntPtr L)
        {
            try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				
            
                var gen_to_be_invoked = (TweenRotation)translator.FastGetCSObj(L, 1);
            
                
                {
                    
                    gen_to_be_invoked.SetEndToCurrentValue(  );
                    
                    
                    
                    return 0;
                }
                
                
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        /// <summary>
        /// The `global::` prefix is needed because, inside the XLua namespace, a bare `Utils` would
        /// resolve to XLua.Utils rather than the top-level helper class.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetActive(System.IntPtr L)
        {
            try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				
            
                var gen_to_be_invoked = (TweenRotation)translator.FastGetCSObj(L, 1);
            
                
                {
                    // Under Lua's truth rules, nil and false give false and any other value gives
                    // true, so an omitted argument deactivates.
                    bool isActive = LuaAPI.lua_toboolean(L, 2);
                    
                    global::Utils.SetActive( gen_to_be_invoked, isActive );
                    
                    
                    
                    return 0;
                }
                
                
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetAllChildsActive(System.IntPtr L)
        {
            try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				
            
                var gen_to_be_invoked = (TweenRotation)translator.FastGetCSObj(L, 1);
            
                
                {
                    bool isActive = LuaAPI.lua_toboolean(L, 2);
                    
                    global::Utils.SetAllChildsActive( gen_to_be_invoked, isActive );
                    
                    
                    
                    return 0;
                }
                
                
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        /// <summary>
        /// Slot 2 holds the start index and slot 3 the active flag; both go unchanged to the shared
        /// helper.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetChildsActive(System.IntPtr L)
        {
            try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				
            
                var gen_to_be_invoked = (TweenRotation)translator.FastGetCSObj(L, 1);
            
                
                {
                    // xlua_tointeger converts slot 2 to an int, so Lua callers pass the index as a
                    // number.
                    int startIndex = LuaAPI.xlua_tointeger(L, 2);
                    bool isActive = LuaAPI.lua_toboolean(L, 3);
                    
                    global::Utils.SetChildsActive( gen_to_be_invoked, startIndex, isActive );
                    
                    
                    
                    return 0;
                }
                
                
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        
		/// <summary>
		/// Getters push exactly one value and return 1 after the try block; on an exception the Lua
		/// error is raised from inside the catch instead.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_cachedTransform(System.IntPtr L)
        {
            try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
					var gen_to_be_invoked = (TweenRotation)translator.FastGetCSObj(L, 1);
                    translator.Push(L, gen_to_be_invoked.cachedTransform);
            } 
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_value(System.IntPtr L)
        {
            try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
					var gen_to_be_invoked = (TweenRotation)translator.FastGetCSObj(L, 1);
                    // Uses the translator's dedicated Quaternion push rather than the general
                    // Push, which the from and to getters below also do for Vector3.
                    translator.PushUnityEngineQuaternion(L, gen_to_be_invoked.value);
            } 
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_from(System.IntPtr L)
        {
            try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
					var gen_to_be_invoked = (TweenRotation)translator.FastGetCSObj(L, 1);
                    translator.PushUnityEngineVector3(L, gen_to_be_invoked.from);
            } 
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_to(System.IntPtr L)
        {
            try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
					var gen_to_be_invoked = (TweenRotation)translator.FastGetCSObj(L, 1);
                    translator.PushUnityEngineVector3(L, gen_to_be_invoked.to);
            } 
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
		
        
        /// <summary>
        /// Setters are called with the object in slot 1 and the new value in slot 2, and return 0
        /// because assignment yields nothing to Lua.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_value(System.IntPtr L)
        {
            try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
					var gen_to_be_invoked = (TweenRotation)translator.FastGetCSObj(L, 1);
                    // The Quaternion is read out of slot 2 and then assigned, so the field gets a
                    // value and not a reference to the Lua data.
                    UnityEngine.Quaternion gen_value;translator.Get(L, 2, out gen_value);
				    gen_to_be_invoked.value = gen_value;
            } 
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_from(System.IntPtr L)
        {
            try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
					var gen_to_be_invoked = (TweenRotation)translator.FastGetCSObj(L, 1);
                    // Reads a Vector3 from slot 2; the same pattern is repeated for `to` below.
                    UnityEngine.Vector3 gen_value;translator.Get(L, 2, out gen_value);
				    gen_to_be_invoked.from = gen_value;
            } 
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_to(System.IntPtr L)
        {
            try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
					var gen_to_be_invoked = (TweenRotation)translator.FastGetCSObj(L, 1);
                    UnityEngine.Vector3 gen_value;translator.Get(L, 2, out gen_value);
				    gen_to_be_invoked.to = gen_value;
            } 
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
		
		
    }
}
