/*
 * Exposes ActiveMgr to Lua through xLua. __Register fills the instance method, getter and setter
 * tables and the class table, after which Lua can construct an ActiveMgr and call its members.
 * Each wrapper receives the Lua state, looks up the ObjectTranslator for it, reads the ActiveMgr
 * from stack slot 1 and the arguments from the slots after it, calls the matching ActiveMgr member
 * and pushes at most one result. The asynchronous members return nothing to Lua at once; their
 * results reach Lua later through Lua functions converted into C# delegates. Any C# exception
 * becomes a Lua error carrying the exception text.
 */
using System;
using System.Collections.Generic;
using XLua;
using UnityEngine;
using SimpleJson;
using LuaAPI = XLua.LuaDLL.Lua;


namespace XLua.CSObjectWrap
{
    /// <summary>
    /// Holds only static Lua C functions and keeps no state, so every call resolves the translator
    /// again from the Lua state it is given.
    /// </summary>
    public class ActiveMgrWrap
    {
        /// <summary>
        /// Must run before Lua touches ActiveMgr, because it fills the per-type tables that Lua
        /// member lookups go through.
        /// </summary>
        public static void __Register(IntPtr L)
        {
            // The translator maps between Lua stack values and C# objects for this particular Lua
            // state.
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(ActiveMgr);
            
            // The 10, 2 and 2 size the method, getter and setter tables and match the RegisterFunc
            // calls that follow; adding or removing a wrapped member means changing these counts
            // too.
            Utils.BeginObjectRegister(type, L, translator, 0, 10, 2, 2, -1);
            
			// Each METHOD_IDX entry binds a Lua-visible name to its wrapper; Lua calls them with
			// colon syntax, so the ActiveMgr arrives in slot 1.
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetRule", _m_GetRule);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetIconName", _m_GetIconName);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CheckItemExit", _m_CheckItemExit);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetActiveInfo", _m_GetActiveInfo);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetActiveList", _m_GetActiveList);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetActiveAward", _m_GetActiveAward);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "BreakEgg", _m_BreakEgg);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "RequestExchange", _m_RequestExchange);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "RollAward", _m_RollAward);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetRankList", _m_GetRankList);
			
			
			// Each property is registered once as a getter and once as a setter, so Lua can both
			// read and assign OpenWebActive and NetActiveItemDic like plain fields.
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "OpenWebActive", _g_get_OpenWebActive);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "NetActiveItemDic", _g_get_NetActiveItemDic);
            
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "OpenWebActive", _s_set_OpenWebActive);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "NetActiveItemDic", _s_set_NetActiveItemDic);
            
			
			// The null arguments add no extra C# handlers for indexing or assignment beyond the
			// tables filled above.
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

		    // __CreateInstance becomes the function Lua runs when it calls the class table; no
		    // static getters or setters are registered.
		    Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
			
			Utils.EndClassRegister(type, L, translator);
        }
		
		
		/// <summary>
		/// Lua calls this with the class table in slot 1, so a stack height of exactly 1 means a
		/// call with no arguments, e.g. ActiveMgr(); one or more arguments skip the branch and end
		/// in the invalid-arguments error. The attribute lets the method be handed to native code
		/// as a callback on ahead-of-time compiled platforms.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(IntPtr L)
        {
			try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    
                    ActiveMgr gen_ret = new ActiveMgr();
					// Pushing the new object leaves it as the single return value, hence return 1.
					translator.Push(L, gen_ret);
					
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                // A throwing constructor is reported to Lua as an error whose message includes the
                // full exception text.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
            return LuaAPI.luaL_error(L, "invalid arguments to ActiveMgr constructor!");
        }
        
		
        /// <summary>
        /// Reads a JsonObject from slot 2 and returns the string GetRule produces from it as one
        /// Lua result.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetRule(IntPtr L)
        {
			try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    // FastGetCSObj expects slot 1 to hold the ActiveMgr; calling with a dot instead of
			    // a colon shifts every argument by one slot.
			    ActiveMgr gen_to_be_invoked = (ActiveMgr)translator.FastGetCSObj(L, 1);
            
			    
                {
					
					SimpleJson.JsonObject _actives = (SimpleJson.JsonObject)translator.GetObject(L, 2, typeof(SimpleJson.JsonObject));
                    
                    string gen_ret = gen_to_be_invoked.GetRule( _actives );
                    LuaAPI.lua_pushstring(L, gen_ret);
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Same shape as GetRule but with an integer activity id; slot 2 is converted without a
        /// type check, so the result depends on what Lua puts there.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetIconName(IntPtr L)
        {
			try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    ActiveMgr gen_to_be_invoked = (ActiveMgr)translator.FastGetCSObj(L, 1);
            
			    
                {
					
					int actId = LuaAPI.xlua_tointeger(L, 2);
                    
                    string gen_ret = gen_to_be_invoked.GetIconName( actId );
                    LuaAPI.lua_pushstring(L, gen_ret);
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Returns CheckItemExit's result as a native Lua boolean for the item id in slot 2.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_CheckItemExit(IntPtr L)
        {
			try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    ActiveMgr gen_to_be_invoked = (ActiveMgr)translator.FastGetCSObj(L, 1);
            
			    
                {
					
					int itemID = LuaAPI.xlua_tointeger(L, 2);
                    
                    bool gen_ret = gen_to_be_invoked.CheckItemExit( itemID );
                    LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Returns nothing immediately; the Lua function in slot 3 is wrapped as a C# delegate and
        /// receives the JsonObject whenever GetActiveInfo invokes it.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetActiveInfo(IntPtr L)
        {
			try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    ActiveMgr gen_to_be_invoked = (ActiveMgr)translator.FastGetCSObj(L, 1);
            
			    
                {
					
					int actId = LuaAPI.xlua_tointeger(L, 2);
					
					// GetDelegate turns the Lua function into an Action<JsonObject>, so the
					// callback can run after this wrapper has returned.
					System.Action<SimpleJson.JsonObject> _callback = translator.GetDelegate<System.Action<SimpleJson.JsonObject>>(L, 3);
                    
                    gen_to_be_invoked.GetActiveInfo( actId, _callback );
                    
                    
                    return 0;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// The only overloaded wrapper here: it chooses a path from the stack height instead of
        /// reading fixed slots.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetActiveList(IntPtr L)
        {
			try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    ActiveMgr gen_to_be_invoked = (ActiveMgr)translator.FastGetCSObj(L, 1);
            
            
			    int gen_param_count = LuaAPI.lua_gettop(L);
            
                // With two slots, slot 2 must be assignable to Action<List<ActiveInfo>>; a value
                // that is not fails this test and falls through to the invalid-arguments error.
                if(gen_param_count == 2&& translator.Assignable<System.Action<System.Collections.Generic.List<ActiveInfo>>>(L, 2)) 
                {
                    System.Action<System.Collections.Generic.List<ActiveInfo>> _callback = translator.GetDelegate<System.Action<System.Collections.Generic.List<ActiveInfo>>>(L, 2);
                    
                    gen_to_be_invoked.GetActiveList( _callback );
                    
                    
                    
                    return 0;
                }
                // With only self on the stack, e.g. mgr:GetActiveList(), the call goes ahead with
                // a null callback.
                if(gen_param_count == 1) 
                {
                    
                    gen_to_be_invoked.GetActiveList( null );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached for any other shape, such as three arguments or an unassignable value in
            // slot 2.
            return LuaAPI.luaL_error(L, "invalid arguments to ActiveMgr.GetActiveList!");
            
        }
        
        /// <summary>
        /// Takes the activity id, a task id string, a JsonObject of task parameters and a callback
        /// from slots 2 to 5, in that order; the result reaches Lua only through the callback.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetActiveAward(IntPtr L)
        {
			try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    ActiveMgr gen_to_be_invoked = (ActiveMgr)translator.FastGetCSObj(L, 1);
            
			    
                {
					
					int actId = LuaAPI.xlua_tointeger(L, 2);
					string taskId = LuaAPI.lua_tostring(L, 3);
					SimpleJson.JsonObject _taskParam = (SimpleJson.JsonObject)translator.GetObject(L, 4, typeof(SimpleJson.JsonObject));
					System.Action<SimpleJson.JsonObject> _callback = translator.GetDelegate<System.Action<SimpleJson.JsonObject>>(L, 5);
                    
                    gen_to_be_invoked.GetActiveAward( actId, taskId, _taskParam, _callback );
                    
                    
                    return 0;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Same argument layout as GetActiveAward: id, task id, JsonObject parameters and callback
        /// in slots 2 to 5, with nothing pushed back directly.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_BreakEgg(IntPtr L)
        {
			try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    ActiveMgr gen_to_be_invoked = (ActiveMgr)translator.FastGetCSObj(L, 1);
            
			    
                {
					
					int actId = LuaAPI.xlua_tointeger(L, 2);
					string taskId = LuaAPI.lua_tostring(L, 3);
					SimpleJson.JsonObject _taskParam = (SimpleJson.JsonObject)translator.GetObject(L, 4, typeof(SimpleJson.JsonObject));
					System.Action<SimpleJson.JsonObject> _callback = translator.GetDelegate<System.Action<SimpleJson.JsonObject>>(L, 5);
                    
                    gen_to_be_invoked.BreakEgg( actId, taskId, _taskParam, _callback );
                    
                    
                    return 0;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Six arguments after self, in slots 2 to 7: an activity type string, two id strings, an
        /// integer exchange type, a value string and the callback; the order must match exactly
        /// because no slot is type-checked.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_RequestExchange(IntPtr L)
        {
			try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    ActiveMgr gen_to_be_invoked = (ActiveMgr)translator.FastGetCSObj(L, 1);
            
			    
                {
					
					string activeType = LuaAPI.lua_tostring(L, 2);
					string id = LuaAPI.lua_tostring(L, 3);
					string _id = LuaAPI.lua_tostring(L, 4);
					int exchange_Type = LuaAPI.xlua_tointeger(L, 5);
					string value = LuaAPI.lua_tostring(L, 6);
					System.Action<SimpleJson.JsonObject> callback = translator.GetDelegate<System.Action<SimpleJson.JsonObject>>(L, 7);
                    
                    gen_to_be_invoked.RequestExchange( activeType, id, _id, exchange_Type, value, callback );
                    
                    
                    return 0;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// The order differs from BreakEgg: slot 3 here is the activity type string, with the
        /// JsonObject in slot 4 and the callback in slot 5.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_RollAward(IntPtr L)
        {
			try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    ActiveMgr gen_to_be_invoked = (ActiveMgr)translator.FastGetCSObj(L, 1);
            
			    
                {
					
					int actId = LuaAPI.xlua_tointeger(L, 2);
					string activeType = LuaAPI.lua_tostring(L, 3);
					SimpleJson.JsonObject pam = (SimpleJson.JsonObject)translator.GetObject(L, 4, typeof(SimpleJson.JsonObject));
					System.Action<SimpleJson.JsonObject> callback = translator.GetDelegate<System.Action<SimpleJson.JsonObject>>(L, 5);
                    
                    gen_to_be_invoked.RollAward( actId, activeType, pam, callback );
                    
                    
                    return 0;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// The callback here receives a JsonArray rather than a JsonObject, so the Lua function
        /// gets an array value.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetRankList(IntPtr L)
        {
			try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    ActiveMgr gen_to_be_invoked = (ActiveMgr)translator.FastGetCSObj(L, 1);
            
			    
                {
					
					int actId = LuaAPI.xlua_tointeger(L, 2);
					System.Action<SimpleJson.JsonArray> callback = translator.GetDelegate<System.Action<SimpleJson.JsonArray>>(L, 3);
                    
                    gen_to_be_invoked.GetRankList( actId, callback );
                    
                    
                    return 0;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        /// <summary>
        /// Runs for Lua reads of mgr.OpenWebActive; the boolean is pushed as a native Lua boolean
        /// and one value is returned after the try block.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_OpenWebActive(IntPtr L)
        {
			try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				ActiveMgr gen_to_be_invoked = (ActiveMgr)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.OpenWebActive);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes the dictionary through the translator, which chooses its Lua representation; one
        /// value is returned after the try block.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_NetActiveItemDic(IntPtr L)
        {
			try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				ActiveMgr gen_to_be_invoked = (ActiveMgr)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.NetActiveItemDic);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// For mgr.OpenWebActive = v, v sits in slot 2; lua_toboolean follows Lua truthiness, so
        /// nil and false give false and any other value, including 0, gives true.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_OpenWebActive(IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				ActiveMgr gen_to_be_invoked = (ActiveMgr)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.OpenWebActive = LuaAPI.lua_toboolean(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Converts slot 2 to Dictionary&lt;int, ActiveItem&gt; through GetObject and replaces the
        /// whole dictionary on the ActiveMgr; setters push nothing, hence return 0.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_NetActiveItemDic(IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				ActiveMgr gen_to_be_invoked = (ActiveMgr)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.NetActiveItemDic = (System.Collections.Generic.Dictionary<int, ActiveItem>)translator.GetObject(L, 2, typeof(System.Collections.Generic.Dictionary<int, ActiveItem>));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
    }
}
