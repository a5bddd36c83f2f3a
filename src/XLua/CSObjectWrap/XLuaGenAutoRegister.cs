/*
 * Exposes UICaiJinKuang to Lua through xLua. __Register runs once per Lua state: it puts seven
 * callable methods into the object's registration and installs __CreateInstance as the class
 * constructor. Each _m_ callback follows the same path. It finds the ObjectTranslator for the
 * state and reads the target object from stack slot 1. It then picks an overload from the argument
 * count and Lua types, converts the arguments, calls the C# member and returns how many values it
 * pushed. C# exceptions and unmatched argument lists both come back to Lua as errors through
 * luaL_error.
 */
#pragma warning disable 219
using System;
using UnityEngine;
using XLua;
using XLua.LuaDLL;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua.CSObjectWrap
{
    public class UICaiJinKuangWrap 
    {
        public static void __Register(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(UICaiJinKuang);
			// The 7 matches the seven RegisterFunc calls that follow, one per method exposed on
			// instances.
			Utils.BeginObjectRegister(type, L, translator, 0, 7, 0, 0);
			
			
			// Registered under METHOD_IDX, so Lua reaches these through an instance, for example
			// obj:SetNum(5), which places obj in slot 1 and 5 in slot 2.
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetNum", _m_SetNum);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetNum", _m_GetNum);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetToNum", _m_SetToNum);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CreateClock", _m_CreateClock);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetActive", _m_SetActive);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetAllChildsActive", _m_SetAllChildsActive);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetChildsActive", _m_SetChildsActive);
			
			
			
			// Closes the object registration opened above; the RegisterFunc calls only take effect
			// because they sit between the Begin and End calls.
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

		    // Opens class-level registration with __CreateInstance as the constructor, so calling
		    // the class table from Lua creates a new UICaiJinKuang.
		    Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
			
			
            // Ends the class registration; no static fields or functions are added between the
            // Begin and End calls.
            Utils.EndClassRegister(type, L, translator);
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(IntPtr L)
        {
            
			try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // A Lua call on the class table passes that table as the first argument, so a top
                // of 1 means no constructor arguments. UICaiJinKuang() gives a top of 1 and builds
                // an object, while UICaiJinKuang(5) gives 2 and falls through to the
                // invalid-arguments error.
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    
                    UICaiJinKuang gen_ret = new UICaiJinKuang();
                    translator.Push(L, gen_ret);
                    
                    // One value, the new object, is left on the stack for the Lua caller.
                    return 1;
                }
                
            } 
			catch(System.Exception gen_e) {
				// Any C# exception becomes a Lua error carrying the exception's text, so the Lua
				// side sees a normal error instead of a managed exception.
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
            return LuaAPI.luaL_error(L, "invalid arguments to UICaiJinKuang constructor!");
            
        }
        
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetNum(IntPtr L)
        {
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
    			// Slot 1 holds the receiver. If that slot holds an object of another type, the
    			// cast throws InvalidCastException, which the catch below reports as a Lua error.
    			UICaiJinKuang gen_to_be_invoked = (UICaiJinKuang)translator.FastGetCSObj(L, 1);
    			
    			
            
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // The int branch is tested first, and every Lua number satisfies it. The long
                // branch below is therefore reached only when slot 2 is an int64 value that
                // lua_type does not report as a number. For example, obj:SetNum(5) takes this
                // branch.
                if(gen_param_count == 2&& (LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER)) 
                {
                    int _num = LuaAPI.xlua_tointeger(L, 2);
                    
                    gen_to_be_invoked.SetNum( _num );
                    
                    
                    
                    // Returning 0 tells Lua that the call produced no results.
                    return 0;
                }
                if(gen_param_count == 2&& (LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER || LuaAPI.lua_isint64(L, 2))) 
                {
                    long _num = LuaAPI.lua_toint64(L, 2);
                    
                    gen_to_be_invoked.SetNum( _num );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached when the count is not 2 or slot 2 fails both type tests. For example,
            // obj:SetNum("5") lands here, because a string is LUA_TSTRING.
            return LuaAPI.luaL_error(L, "invalid arguments to UICaiJinKuang.SetNum!");
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetNum(IntPtr L)
        {
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
    			UICaiJinKuang gen_to_be_invoked = (UICaiJinKuang)translator.FastGetCSObj(L, 1);
                
			    
                    // No argument count is checked here, so extra Lua arguments are ignored and
                    // GetNum always runs with no parameters.
                    long gen_ret = gen_to_be_invoked.GetNum(  );
                    // The long result is pushed as a 64-bit integer, and the return of 1 tells Lua
                    // there is one result.
                    LuaAPI.lua_pushint64(L, gen_ret);
            
			    
			    
			    
			    return 1;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetToNum(IntPtr L)
        {
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
    			UICaiJinKuang gen_to_be_invoked = (UICaiJinKuang)translator.FastGetCSObj(L, 1);
    			
    			
            
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // Six branches cover two, three or four stack slots for each of the int and long
                // forms of slot 2, with every int form tested before any long form.
                // obj:SetToNum(100, 1.5) gives a top of 3 and matches the second branch, with _num
                // 100 and _time 1.5.
                if(gen_param_count == 4&& (LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER)&& (LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER)&& (LuaAPI.lua_type(L, 4) == LuaTypes.LUA_TNUMBER)) 
                {
                    int _num = LuaAPI.xlua_tointeger(L, 2);
                    // lua_tonumber yields a double, and the cast to float narrows its precision
                    // before the value reaches SetToNum.
                    float _time = (float)LuaAPI.lua_tonumber(L, 3);
                    float _delaytime = (float)LuaAPI.lua_tonumber(L, 4);
                    
                    gen_to_be_invoked.SetToNum( _num, _time, _delaytime );
                    
                    
                    
                    return 0;
                }
                if(gen_param_count == 3&& (LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER)&& (LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER)) 
                {
                    int _num = LuaAPI.xlua_tointeger(L, 2);
                    float _time = (float)LuaAPI.lua_tonumber(L, 3);
                    
                    // Here C# resolves which SetToNum receives the two-argument call; the binding
                    // itself supplies no delay value.
                    gen_to_be_invoked.SetToNum( _num, _time );
                    
                    
                    
                    return 0;
                }
                if(gen_param_count == 2&& (LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER)) 
                {
                    int _num = LuaAPI.xlua_tointeger(L, 2);
                    
                    gen_to_be_invoked.SetToNum( _num );
                    
                    
                    
                    return 0;
                }
                // This and the two long branches after it match only int64 values in slot 2,
                // because plain Lua numbers were already taken by the int branches above.
                if(gen_param_count == 4&& (LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER || LuaAPI.lua_isint64(L, 2))&& (LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER)&& (LuaAPI.lua_type(L, 4) == LuaTypes.LUA_TNUMBER)) 
                {
                    long _num = LuaAPI.lua_toint64(L, 2);
                    float _time = (float)LuaAPI.lua_tonumber(L, 3);
                    float _delaytime = (float)LuaAPI.lua_tonumber(L, 4);
                    
                    gen_to_be_invoked.SetToNum( _num, _time, _delaytime );
                    
                    
                    
                    return 0;
                }
                if(gen_param_count == 3&& (LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER || LuaAPI.lua_isint64(L, 2))&& (LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER)) 
                {
                    long _num = LuaAPI.lua_toint64(L, 2);
                    float _time = (float)LuaAPI.lua_tonumber(L, 3);
                    
                    gen_to_be_invoked.SetToNum( _num, _time );
                    
                    
                    
                    return 0;
                }
                if(gen_param_count == 2&& (LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER || LuaAPI.lua_isint64(L, 2))) 
                {
                    long _num = LuaAPI.lua_toint64(L, 2);
                    
                    gen_to_be_invoked.SetToNum( _num );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached for any other count, for example obj:SetToNum(1, 2, 3, 4), which gives a top
            // of 5, or for a non-numeric time argument.
            return LuaAPI.luaL_error(L, "invalid arguments to UICaiJinKuang.SetToNum!");
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_CreateClock(IntPtr L)
        {
            try {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
    			UICaiJinKuang gen_to_be_invoked = (UICaiJinKuang)translator.FastGetCSObj(L, 1);
    			
    			
            
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // Both CreateClock overloads take five stack slots, so slot 3 decides the
                // overload. A number or int64 there selects the long total-time form, and
                // otherwise a value assignable to DateTime selects the end-time form.
                if(gen_param_count == 5&& translator.Assignable<EN_CLOCK_TYPE>(L, 2)&& (LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 3) || LuaAPI.lua_isint64(L, 3))&& translator.Assignable<System.Action<Clock>>(L, 4)&& translator.Assignable<System.Action<Clock>>(L, 5)) 
                {
                    EN_CLOCK_TYPE _clockType;translator.Get(L, 2, out _clockType);
                    long _totalTime = LuaAPI.lua_toint64(L, 3);
                    // GetDelegate turns the Lua value in slot 4 into an Action<Clock>, so C# can
                    // call back into Lua when the clock stops; slot 5 supplies the update callback
                    // the same way.
                    System.Action<Clock> _funStopClock = translator.GetDelegate<System.Action<Clock>>(L, 4);
                    System.Action<Clock> _funUpdateClock = translator.GetDelegate<System.Action<Clock>>(L, 5);
                    
                    gen_to_be_invoked.CreateClock( _clockType, _totalTime, _funStopClock, _funUpdateClock );
                    
                    
                    
                    return 0;
                }
                if(gen_param_count == 5&& translator.Assignable<EN_CLOCK_TYPE>(L, 2)&& translator.Assignable<System.DateTime>(L, 3)&& translator.Assignable<System.Action<Clock>>(L, 4)&& translator.Assignable<System.Action<Clock>>(L, 5)) 
                {
                    EN_CLOCK_TYPE _clockType;translator.Get(L, 2, out _clockType);
                    // The DateTime comes from translator.Get rather than a numeric read, because
                    // this branch is chosen only when slot 3 is not a number.
                    System.DateTime _endTime;translator.Get(L, 3, out _endTime);
                    System.Action<Clock> _funStopClock = translator.GetDelegate<System.Action<Clock>>(L, 4);
                    System.Action<Clock> _funUpdateClock = translator.GetDelegate<System.Action<Clock>>(L, 5);
                    
                    gen_to_be_invoked.CreateClock( _clockType, _endTime, _funStopClock, _funUpdateClock );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached when the count is not 5 or any slot fails its Assignable check.
            return LuaAPI.luaL_error(L, "invalid arguments to UICaiJinKuang.CreateClock!");
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetActive(IntPtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // There is no count or type check. lua_toboolean treats nil, false and an absent
                // slot as false, so obj:SetActive() with no argument passes false. The "as" cast
                // yields null, rather than throwing, when slot 1 is not a UICaiJinKuang.
                global::Utils.SetActive<UICaiJinKuang>(translator.FastGetCSObj(L, 1) as UICaiJinKuang, LuaAPI.lua_toboolean(L, 2));
            
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Nothing is pushed, so Lua receives no results.
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetAllChildsActive(IntPtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Reads slot 2 with the same boolean rule as SetActive, so a missing argument
                // counts as false.
                global::Utils.SetAllChildsActive<UICaiJinKuang>(translator.FastGetCSObj(L, 1) as UICaiJinKuang, LuaAPI.lua_toboolean(L, 2));
            
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetChildsActive(IntPtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Slot 2 is read as an integer and slot 3 as a boolean, and neither type is
                // checked before the call.
                global::Utils.SetChildsActive<UICaiJinKuang>(translator.FastGetCSObj(L, 1) as UICaiJinKuang, LuaAPI.xlua_tointeger(L, 2), LuaAPI.lua_toboolean(L, 3));
            
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        
    }
}
