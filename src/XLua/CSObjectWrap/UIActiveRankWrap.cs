/*
 * Exposes UIActiveRank to Lua through xLua: a parameterless constructor, an `Init` with two
 * overloads, and three activation helpers that forward to the top-level Utils class. Only `Init`
 * inspects its arguments: it counts them and checks their types to pick an overload. The other
 * methods read their slots without validation, and every callback turns C# exceptions into Lua
 * errors.
 */
using UnityEngine;
using System;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua.CSObjectWrap
{
    public class UIActiveRankWrap
    {
        
		/// <summary>
		/// The 4 passed here equals the four methods registered below; the getter and setter counts
		/// are 0 because no properties are exposed.
		/// </summary>
		public static void __Register(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(UIActiveRank);
			XLua.Utils.BeginObjectRegister(type, L, translator, 0, 4, 0, 0);
			
			XLua.Utils.RegisterFunc(L, Utils.METHOD_IDX, "Init", _m_Init);
			XLua.Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetActive", _m_SetActive);
			XLua.Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetAllChildsActive", _m_SetAllChildsActive);
			XLua.Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetChildsActive", _m_SetChildsActive);
			
			
			
			
			
			XLua.Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

            // No static members are registered on the class table, only the constructor handler.
            XLua.Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
			
			
            
			
            
			XLua.Utils.EndClassRegister(type, L, translator);
        }

        
        
        /// <summary>
        /// Accepts only a bare call on the class table (stack depth 1); any argument makes it raise
        /// the invalid-arguments error.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(System.IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    
                    UIActiveRank gen_ret = new UIActiveRank();
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to UIActiveRank constructor!");
            
        }
        
        
        /// <summary>
        /// Chooses between `Init(items, isMyRankFirst)` and `Init(items)` using the stack depth and
        /// the argument types, testing the three-slot form first.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Init(System.IntPtr L)
        {
            try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				
            
                var gen_to_be_invoked = (UIActiveRank)translator.FastGetCSObj(L, 1);
            
            
                // The count includes the receiver in slot 1, so `rank:Init(list)` gives 2 and
                // `rank:Init(list, true)` gives 3.
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // The third slot must be a real Lua boolean: `rank:Init(list, nil)` has depth 3
                // but type nil, fails this test and the depth-2 test, and ends in the error below.
                if(gen_param_count == 3&& translator.Assignable<System.Collections.Generic.List<ActiveMgr.RankItem>>(L, 2)&& LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 3))
                {
                    System.Collections.Generic.List<ActiveMgr.RankItem> items = (System.Collections.Generic.List<ActiveMgr.RankItem>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<ActiveMgr.RankItem>));
                    bool isMyRankFirst = LuaAPI.lua_toboolean(L, 3);
                    
                    gen_to_be_invoked.Init( items, isMyRankFirst );
                    
                    
                    
                    return 0;
                }
                // Reached for the one-argument form; the list must still be assignable to
                // `List<ActiveMgr.RankItem>`, or control falls through to the error.
                if(gen_param_count == 2&& translator.Assignable<System.Collections.Generic.List<ActiveMgr.RankItem>>(L, 2))
                {
                    System.Collections.Generic.List<ActiveMgr.RankItem> items = (System.Collections.Generic.List<ActiveMgr.RankItem>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<ActiveMgr.RankItem>));
                    
                    gen_to_be_invoked.Init( items );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
            // Raised when neither overload matches, such as a wrong argument count, a non-list in
            // slot 2 or a non-boolean in slot 3.
            return LuaAPI.luaL_error(L, "invalid arguments to UIActiveRank.Init!");
        }
        
        /// <summary>
        /// Same forwarding as the other activation helpers: slot 2 is read with Lua truth rules, so
        /// nil counts as false.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetActive(System.IntPtr L)
        {
            try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				
            
                var gen_to_be_invoked = (UIActiveRank)translator.FastGetCSObj(L, 1);
            
                
                {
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
				
            
                var gen_to_be_invoked = (UIActiveRank)translator.FastGetCSObj(L, 1);
            
                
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
        /// Slot 2 is the start index and slot 3 the flag, neither checked for type before being
        /// passed to `global::Utils.SetChildsActive`.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetChildsActive(System.IntPtr L)
        {
            try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				
            
                var gen_to_be_invoked = (UIActiveRank)translator.FastGetCSObj(L, 1);
            
                
                {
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
        
        
        
		
		
		
		
    }
}
