/*
 * Exposes the UIPopsMgr class to Lua through xLua. __Register binds 35 instance methods and one
 * getter/setter pair for AwardPopEndAction into the type's Lua metatable, and installs
 * __CreateInstance as the constructor. Every method and accessor binding reads the target object
 * from Lua stack slot 1, converts the remaining slots to C# arguments, calls the matching
 * UIPopsMgr member and returns the number of values it pushed back. Where several call shapes
 * exist, the binding picks one by argument count and Lua types and fills omitted trailing
 * arguments with fixed defaults. Every binding turns a C# exception into a Lua error instead of
 * letting it cross back into native code.
 */
using System;
using XLua.LuaDLL;
using System.Collections.Generic;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;


namespace XLua.CSObjectWrap
{
    /// <summary>
    /// Static glue between Lua and UIPopsMgr. No field is declared, so each call below works only
    /// from the Lua state passed in and the object it finds on that state's stack.
    /// </summary>
    public class UIPopsMgrWrap
    {
        /// <summary>
        /// Has no body. The bindings are static, so no instance of this class is needed to use
        /// them.
        /// </summary>
        public UIPopsMgrWrap()
		{
		}
		
        /// <summary>
        /// For the given Lua state, fills the type's instance metatable first (methods, then
        /// property accessors) and then the class table that Lua sees as the type itself. A
        /// Begin/End pair brackets each half.
        /// </summary>
        public static void __Register(RealStatePtr L)
        {
			// Each Lua state has its own translator, so it is looked up from L rather than kept in
			// a field.
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(UIPopsMgr);
			// The counts after the translator size the tables that follow. The 0 means no extra
			// metamethods, 35 equals the METHOD_IDX registrations below, and the two 1s equal the
			// single getter and single setter for AwardPopEndAction; the numbers are kept in step
			// with those registrations.
			Utils.BeginObjectRegister(type, L, translator, 0, 35, 1, 1);
			
			// Each string is the exact name Lua code uses after the colon, as in
			// pop:CreateNewAchieveTip(id). A method with several call shapes still gets a single
			// entry here, and its binding chooses the shape at call time.
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CreateNewAchieveTip", _m_CreateNewAchieveTip);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CreateUpGradeAnimation", _m_CreateUpGradeAnimation);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CreateJingliChargeView", _m_CreateJingliChargeView);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CreateAwardPop", _m_CreateAwardPop);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CreateAwardPopInstantly", _m_CreateAwardPopInstantly);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CreateChargeSucessPop", _m_CreateChargeSucessPop);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CreateBenefitPop", _m_CreateBenefitPop);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CreateBankruptPop", _m_CreateBankruptPop);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetInitType", _m_GetInitType);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnNetEx", _m_OnNetEx);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnTipReceiveAward", _m_OnTipReceiveAward);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnRookieMission", _m_OnRookieMission);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnNineRoomInfo", _m_OnNineRoomInfo);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnRealTimeMission", _m_OnRealTimeMission);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnCloseRealTimeMission", _m_OnCloseRealTimeMission);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "StrategyOfPop", _m_StrategyOfPop);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnFinishMission", _m_OnFinishMission);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CreateAchieveBroadCastPop", _m_CreateAchieveBroadCastPop);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CreateActivePop", _m_CreateActivePop);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CreateCashPop", _m_CreateCashPop);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CreatePop", _m_CreatePop);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CreateNormalPop", _m_CreateNormalPop);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CreateGuideOnlyArrow", _m_CreateGuideOnlyArrow);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CreateGuideArrow", _m_CreateGuideArrow);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CreateActionPop", _m_CreateActionPop);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowVipLimitPop", _m_ShowVipLimitPop);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CreateVoucherPop", _m_CreateVoucherPop);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CreateRoomUnlockPop", _m_CreateRoomUnlockPop);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CreateUserAgreement", _m_CreateUserAgreement);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CreateAskPop", _m_CreateAskPop);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowRuleDescribe", _m_ShowRuleDescribe);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowActiveRule", _m_ShowActiveRule);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowDragonRuleDescribe", _m_ShowDragonRuleDescribe);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowPlayBoss", _m_ShowPlayBoss);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CreateUIAgreementMsgPop", _m_CreateUIAgreementMsgPop);
			
			
			// The getter and setter share the name AwardPopEndAction. Reading
			// pop.AwardPopEndAction in Lua runs the getter, and assigning to it runs the setter;
			// there is no method entry for it.
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "AwardPopEndAction", _g_get_AwardPopEndAction);
            
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "AwardPopEndAction", _s_set_AwardPopEndAction);
            
			
			// The trailing nulls supply no extra metamethods and no custom index or newindex
			// handlers beyond the tables just filled.
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

		    // Installs __CreateInstance as what runs when Lua calls the type itself, as in
		    // CS.UIPopsMgr(). The zero static getter and setter counts match the absence of any
		    // static member registration before EndClassRegister.
		    Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
			
			
            
			
			
			
			// Closes the class table. Nothing between Begin and End registers static members, so
			// the constructor is the only class-level entry point bound here.
			Utils.EndClassRegister(type, L, translator);
        }
		
		/// <summary>
		/// The attribute lets the static method be handed to native Lua as a callback on
		/// ahead-of-time platforms such as IL2CPP, where a plain managed method could not otherwise
		/// be called from native code.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            // Constructor exceptions are caught here so they surface in Lua as an error rather
            // than unwinding through the native call.
            try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                // When Lua calls the type, the class table itself sits in stack slot 1, so a top
                // of exactly 1 means no constructor arguments were passed. CS.UIPopsMgr(5) gives a
                // top of 2, skips this branch and ends at the invalid-arguments error below.
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    
                    UIPopsMgr gen_ret = new UIPopsMgr();
					// Pushing the new object leaves one value on the stack, which the return of 1
					// reports to Lua as the call's result.
					translator.Push(L, gen_ret);
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                // The exception is concatenated through ToString, so its type, message and stack
                // trace all follow the fixed prefix in the Lua error text.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached only when the argument count was not 1. Lua sees this as a raised error, not
            // as a nil result.
            return LuaAPI.luaL_error(L, "invalid arguments to UIPopsMgr constructor!");
            
        }
        
		
        
		
        
        /// <summary>
        /// Binding with a single call shape. There is no gettop check, so extra Lua arguments are
        /// ignored, and a missing or non-number slot 2 is passed on as whatever xlua_tointeger
        /// yields; it does not raise the invalid-arguments error that multi-shape bindings use.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CSFunction))]
        static int _m_CreateNewAchieveTip(RealStatePtr L)
        {
            try {
            
			    // This preamble repeats in every binding: find the state's translator, then read
			    // the receiver from slot 1. Lua fills that slot with the object when the call is
			    // written as pop:Method(...).
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // If slot 1 is not a UIPopsMgr, either this cast or the later call throws. This
                // happens, for example, when Lua writes pop.Method(x) with a dot, so x lands in
                // slot 1. The catch below turns the failure into a Lua error.
                UIPopsMgr gen_to_be_invoked = (UIPopsMgr)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    int _id = LuaAPI.xlua_tointeger(L, 2);
                    
                    gen_to_be_invoked.CreateNewAchieveTip( _id );
                    
                    
                    
                    // Returning 0 tells Lua the call produced no values, so assigning its result
                    // gives nil.
                    return 0;
                }
                
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Reads an enum and an int. The enum goes through translator.Get, so slot 2 is converted
        /// by the translator's rules for FrameWork.GRADEUP_TYPE rather than by a raw integer read.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CSFunction))]
        static int _m_CreateUpGradeAnimation(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UIPopsMgr gen_to_be_invoked = (UIPopsMgr)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    FrameWork.GRADEUP_TYPE _type;translator.Get(L, 2, out _type);
                    // Read with xlua_tointeger and no type check, like every plain int argument in
                    // the single-shape bindings.
                    int _number = LuaAPI.xlua_tointeger(L, 3);
                    
                    gen_to_be_invoked.CreateUpGradeAnimation( _type, _number );
                    
                    
                    
                    return 0;
                }
                
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Slot 2 is fetched as an object and cast to GoodsTemplate. Slot 3 is read as an integer
        /// with no type check, and neither slot is guarded by a count test.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CSFunction))]
        static int _m_CreateJingliChargeView(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UIPopsMgr gen_to_be_invoked = (UIPopsMgr)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    // If GetObject yields something that is not a GoodsTemplate, this cast throws
                    // and control goes to the catch before the method is called.
                    GoodsTemplate _item = (GoodsTemplate)translator.GetObject(L, 2, typeof(GoodsTemplate));
                    int _isSwitchPop = LuaAPI.xlua_tointeger(L, 3);
                    
                    gen_to_be_invoked.CreateJingliChargeView( _item, _isSwitchPop );
                    
                    
                    
                    return 0;
                }
                
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Dispatches among the CreateAwardPop call shapes. Branches are tried in the written
        /// order, and the first whose argument count and slot types all match runs. The count
        /// always includes the receiver in slot 1, so pop:CreateAwardPop(a, b) has a count of 3.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CSFunction))]
        static int _m_CreateAwardPop(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UIPopsMgr gen_to_be_invoked = (UIPopsMgr)translator.FastGetCSObj(L, 1);
            
            
			    // Read once up front, and every branch compares against it. The total includes an
			    // explicit trailing nil, so pop:CreateAwardPop(7, 2, nil) has count 4 and can only
			    // match a four-argument form.
			    int gen_param_count = LuaAPI.lua_gettop(L);
            
                // A single Item argument. The count-2 forms for Item, JsonObject and List<Item>
                // differ only in the Assignable test on slot 2, so which one runs depends on the
                // C# type of the value Lua passed.
                if(gen_param_count == 2&& translator.Assignable<Item>(L, 2)) 
                {
                    Item _gift = (Item)translator.GetObject(L, 2, typeof(Item));
                    
                    gen_to_be_invoked.CreateAwardPop( _gift );
                    
                    
                    
                    return 0;
                }
                // The five-argument numeric form: id and count as numbers, a callback, and a Lua
                // boolean. It is checked before the five-argument list form, but the two cannot
                // both match, because slot 2 must be a number here and a List<Item> there.
                if(gen_param_count == 5&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER && LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER && translator.Assignable<System.Action>(L, 4) && LuaAPI.lua_type(L, 5) == LuaTypes.LUA_TBOOLEAN) 
                {
                    int _id = LuaAPI.xlua_tointeger(L, 2);
                    int _count = LuaAPI.xlua_tointeger(L, 3);
                    // GetDelegate wraps the Lua function in a System.Action, so C# can later call
                    // back into Lua through it.
                    System.Action _action = translator.GetDelegate<System.Action>(L, 4);
                    // The branch condition already required a real boolean, so lua_toboolean here
                    // only sees true or false.
                    bool _isNeedGetNewGoodScreen = LuaAPI.lua_toboolean(L, 5);
                    
                    gen_to_be_invoked.CreateAwardPop( _id, _count, _action, _isNeedGetNewGoodScreen );
                    
                    
                    
                    return 0;
                }
                // Four arguments, so the trailing flag is filled with false. pop:CreateAwardPop(7,
                // 2, cb) therefore behaves like pop:CreateAwardPop(7, 2, cb, false).
                if(gen_param_count == 4&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER && LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER && translator.Assignable<System.Action>(L, 4)) 
                {
                    int _id = LuaAPI.xlua_tointeger(L, 2);
                    int _count = LuaAPI.xlua_tointeger(L, 3);
                    System.Action _action = translator.GetDelegate<System.Action>(L, 4);
                    
                    gen_to_be_invoked.CreateAwardPop( _id, _count, _action, false );
                    
                    
                    
                    return 0;
                }
                // Worked case: pop:CreateAwardPop(7, 2) gives count 3 with numbers in slots 2 and
                // 3. It reaches this branch and calls CreateAwardPop(7, 2, null, false), with no
                // callback and the flag off.
                if(gen_param_count == 3&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER && LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER) 
                {
                    int _id = LuaAPI.xlua_tointeger(L, 2);
                    int _count = LuaAPI.xlua_tointeger(L, 3);
                    
                    gen_to_be_invoked.CreateAwardPop( _id, _count, (System.Action)null, false );
                    
                    
                    
                    return 0;
                }
                // A JsonObject plus a title. The title slot accepts nil as well as a string.
                // lua_tostring of nil yields null, so pop:CreateAwardPop(json, nil) passes a null
                // title, the same as the two-argument form below.
                if(gen_param_count == 3&& translator.Assignable<SimpleJson.JsonObject>(L, 2)&& (LuaAPI.lua_isnil(L, 3) || LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TSTRING)) 
                {
                    SimpleJson.JsonObject _gift = (SimpleJson.JsonObject)translator.GetObject(L, 2, typeof(SimpleJson.JsonObject));
                    string _title = LuaAPI.lua_tostring(L, 3);
                    
                    gen_to_be_invoked.CreateAwardPop( _gift, _title );
                    
                    
                    
                    return 0;
                }
                // Without a title, the binding passes an explicit null string and reaches the same
                // JsonObject call shape as the branch above.
                if(gen_param_count == 2&& translator.Assignable<SimpleJson.JsonObject>(L, 2)) 
                {
                    SimpleJson.JsonObject _gift = (SimpleJson.JsonObject)translator.GetObject(L, 2, typeof(SimpleJson.JsonObject));
                    
                    gen_to_be_invoked.CreateAwardPop( _gift, (string)null );
                    
                    
                    
                    return 0;
                }
                // A List<Item> with a title, a removal callback and an integer sound value. The
                // shorter list forms below drop arguments from the end: the sound becomes -1, then
                // the callback becomes null, then the title becomes null.
                if(gen_param_count == 5&& translator.Assignable<System.Collections.Generic.List<Item>>(L, 2)&& (LuaAPI.lua_isnil(L, 3) || LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TSTRING)&& translator.Assignable<System.Action>(L, 4)&& LuaAPI.lua_type(L, 5) == LuaTypes.LUA_TNUMBER) 
                {
                    System.Collections.Generic.List<Item> _items = (System.Collections.Generic.List<Item>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Item>));
                    string _title = LuaAPI.lua_tostring(L, 3);
                    System.Action _onRemove = translator.GetDelegate<System.Action>(L, 4);
                    int _sound = LuaAPI.xlua_tointeger(L, 5);
                    
                    gen_to_be_invoked.CreateAwardPop( _items, _title, _onRemove, _sound );
                    
                    
                    
                    return 0;
                }
                // Four-argument list form, so the sound defaults to -1. pop:CreateAwardPop(list,
                // "t", cb) arrives here and calls CreateAwardPop(list, "t", cb, -1).
                if(gen_param_count == 4&& translator.Assignable<System.Collections.Generic.List<Item>>(L, 2)&& (LuaAPI.lua_isnil(L, 3) || LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TSTRING)&& translator.Assignable<System.Action>(L, 4)) 
                {
                    System.Collections.Generic.List<Item> _items = (System.Collections.Generic.List<Item>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Item>));
                    string _title = LuaAPI.lua_tostring(L, 3);
                    System.Action _onRemove = translator.GetDelegate<System.Action>(L, 4);
                    
                    gen_to_be_invoked.CreateAwardPop( _items, _title, _onRemove, -1 );
                    
                    
                    
                    return 0;
                }
                // Three arguments. This branch is checked after the numeric (7, 2) form and the
                // JsonObject form of the same count, and runs only when slot 2 is assignable to
                // List<Item>.
                if(gen_param_count == 3&& translator.Assignable<System.Collections.Generic.List<Item>>(L, 2)&& (LuaAPI.lua_isnil(L, 3) || LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TSTRING)) 
                {
                    System.Collections.Generic.List<Item> _items = (System.Collections.Generic.List<Item>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Item>));
                    string _title = LuaAPI.lua_tostring(L, 3);
                    
                    gen_to_be_invoked.CreateAwardPop( _items, _title, (System.Action)null, -1 );
                    
                    
                    
                    return 0;
                }
                // Bare list: every trailing parameter takes its default, so the call is
                // CreateAwardPop(list, null, null, -1).
                if(gen_param_count == 2&& translator.Assignable<System.Collections.Generic.List<Item>>(L, 2)) 
                {
                    System.Collections.Generic.List<Item> _items = (System.Collections.Generic.List<Item>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Item>));
                    
                    gen_to_be_invoked.CreateAwardPop( _items, (string)null, (System.Action)null, -1 );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached only when no branch matched, for example a total of 6 or a call with the
            // receiver alone (count 1). No branch accepts either count.
            return LuaAPI.luaL_error(L, "invalid arguments to UIPopsMgr.CreateAwardPop!");
        }
        
        /// <summary>
        /// Uses the same four list forms and defaults as the list branches of CreateAwardPop, tried
        /// from most to fewest arguments, but forwards to CreateAwardPopInstantly. There are no
        /// Item, JsonObject or numeric forms here.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CSFunction))]
        static int _m_CreateAwardPopInstantly(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UIPopsMgr gen_to_be_invoked = (UIPopsMgr)translator.FastGetCSObj(L, 1);
            
            
			    int gen_param_count = LuaAPI.lua_gettop(L);
            
                // The full form needs a real Lua number in slot 5. A string there fails this test,
                // and the call then cannot match the shorter forms either, because the count is
                // still 5.
                if(gen_param_count == 5&& translator.Assignable<System.Collections.Generic.List<Item>>(L, 2)&& (LuaAPI.lua_isnil(L, 3) || LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TSTRING)&& translator.Assignable<System.Action>(L, 4)&& LuaAPI.lua_type(L, 5) == LuaTypes.LUA_TNUMBER) 
                {
                    System.Collections.Generic.List<Item> _items = (System.Collections.Generic.List<Item>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Item>));
                    string _title = LuaAPI.lua_tostring(L, 3);
                    System.Action _onRemove = translator.GetDelegate<System.Action>(L, 4);
                    int _sound = LuaAPI.xlua_tointeger(L, 5);
                    
                    gen_to_be_invoked.CreateAwardPopInstantly( _items, _title, _onRemove, _sound );
                    
                    
                    
                    return 0;
                }
                if(gen_param_count == 4&& translator.Assignable<System.Collections.Generic.List<Item>>(L, 2)&& (LuaAPI.lua_isnil(L, 3) || LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TSTRING)&& translator.Assignable<System.Action>(L, 4)) 
                {
                    System.Collections.Generic.List<Item> _items = (System.Collections.Generic.List<Item>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Item>));
                    string _title = LuaAPI.lua_tostring(L, 3);
                    System.Action _onRemove = translator.GetDelegate<System.Action>(L, 4);
                    
                    gen_to_be_invoked.CreateAwardPopInstantly( _items, _title, _onRemove, -1 );
                    
                    
                    
                    return 0;
                }
                if(gen_param_count == 3&& translator.Assignable<System.Collections.Generic.List<Item>>(L, 2)&& (LuaAPI.lua_isnil(L, 3) || LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TSTRING)) 
                {
                    System.Collections.Generic.List<Item> _items = (System.Collections.Generic.List<Item>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Item>));
                    string _title = LuaAPI.lua_tostring(L, 3);
                    
                    gen_to_be_invoked.CreateAwardPopInstantly( _items, _title, (System.Action)null, -1 );
                    
                    
                    
                    return 0;
                }
                if(gen_param_count == 2&& translator.Assignable<System.Collections.Generic.List<Item>>(L, 2)) 
                {
                    System.Collections.Generic.List<Item> _items = (System.Collections.Generic.List<Item>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Item>));
                    
                    gen_to_be_invoked.CreateAwardPopInstantly( _items, (string)null, (System.Action)null, -1 );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // A numeric call such as pop:CreateAwardPopInstantly(7, 2) ends here, because every
            // branch above requires slot 2 to be assignable to List<Item>.
            return LuaAPI.luaL_error(L, "invalid arguments to UIPopsMgr.CreateAwardPopInstantly!");
        }
        
        /// <summary>
        /// ChargePop is read through translator.Get into an out variable rather than through
        /// GetObject and a cast. No count check is made, so extra arguments are ignored.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CSFunction))]
        static int _m_CreateChargeSucessPop(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UIPopsMgr gen_to_be_invoked = (UIPopsMgr)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    ChargePop _pay_info;translator.Get(L, 2, out _pay_info);
                    
                    gen_to_be_invoked.CreateChargeSucessPop( _pay_info );
                    
                    
                    
                    return 0;
                }
                
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Takes nothing beyond the receiver, so it has no inner block and reads no arguments. Any
        /// arguments Lua passes are ignored.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CSFunction))]
        static int _m_CreateBenefitPop(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UIPopsMgr gen_to_be_invoked = (UIPopsMgr)translator.FastGetCSObj(L, 1);
                
                gen_to_be_invoked.CreateBenefitPop(  );
                
                
                
                return 0;
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(lua_CSFunction))]
        static int _m_CreateBankruptPop(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UIPopsMgr gen_to_be_invoked = (UIPopsMgr)translator.FastGetCSObj(L, 1);
                
                gen_to_be_invoked.CreateBankruptPop(  );
                
                
                
                return 0;
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// The only argument-free binding here that returns a value. The enum from GetInitType is
        /// pushed, and the return of 1 hands it to Lua.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CSFunction))]
        static int _m_GetInitType(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UIPopsMgr gen_to_be_invoked = (UIPopsMgr)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    
                    FrameWork.GuideGetAwardType gen_ret = gen_to_be_invoked.GetInitType(  );
                    translator.Push(L, gen_ret);
                    
                    
                    // The return count must match what was pushed. Returning 0 here would drop the
                    // pushed value, and Lua would see nil.
                    return 1;
                }
                
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Forwards straight to OnNetEx. Its only failure paths are a bad receiver in slot 1 or an
        /// exception from the method itself.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CSFunction))]
        static int _m_OnNetEx(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UIPopsMgr gen_to_be_invoked = (UIPopsMgr)translator.FastGetCSObj(L, 1);
                
                gen_to_be_invoked.OnNetEx(  );
                
                
                
                return 0;
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Slot 2 is taken as an Item through GetObject and a cast, with no count or type check
        /// first.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CSFunction))]
        static int _m_OnTipReceiveAward(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UIPopsMgr gen_to_be_invoked = (UIPopsMgr)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    Item _item = (Item)translator.GetObject(L, 2, typeof(Item));
                    
                    gen_to_be_invoked.OnTipReceiveAward( _item );
                    
                    
                    
                    return 0;
                }
                
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Argument-free forwarder. Exceptions thrown by OnRookieMission become Lua errors through
        /// the catch.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CSFunction))]
        static int _m_OnRookieMission(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UIPopsMgr gen_to_be_invoked = (UIPopsMgr)translator.FastGetCSObj(L, 1);
                
                gen_to_be_invoked.OnRookieMission(  );
                
                
                
                return 0;
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Argument-free forwarder to OnNineRoomInfo. Nothing is returned to Lua.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CSFunction))]
        static int _m_OnNineRoomInfo(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UIPopsMgr gen_to_be_invoked = (UIPopsMgr)translator.FastGetCSObj(L, 1);
                
                gen_to_be_invoked.OnNineRoomInfo(  );
                
                
                
                return 0;
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Paired by name with OnCloseRealTimeMission below. The bindings keep no state between the
        /// two calls, so any order between them is handled by UIPopsMgr, not here.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CSFunction))]
        static int _m_OnRealTimeMission(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UIPopsMgr gen_to_be_invoked = (UIPopsMgr)translator.FastGetCSObj(L, 1);
                
                gen_to_be_invoked.OnRealTimeMission(  );
                
                
                
                return 0;
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Argument-free forwarder to OnCloseRealTimeMission.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CSFunction))]
        static int _m_OnCloseRealTimeMission(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UIPopsMgr gen_to_be_invoked = (UIPopsMgr)translator.FastGetCSObj(L, 1);
                
                gen_to_be_invoked.OnCloseRealTimeMission(  );
                
                
                
                return 0;
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Chooses among the four-, three- and two-argument Lua forms of StrategyOfPop, filling the
        /// missing trailing booleans with false. For example, pop:StrategyOfPop(3, 1) has count 3
        /// and becomes StrategyOfPop(3, 1, false, false).
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CSFunction))]
        static int _m_StrategyOfPop(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UIPopsMgr gen_to_be_invoked = (UIPopsMgr)translator.FastGetCSObj(L, 1);
            
            
			    int gen_param_count = LuaAPI.lua_gettop(L);
            
                // All four values are given. Slot 3 is read as an int, and both flags must be real
                // Lua booleans; numbers such as 0 or 1 fail the lua_type test.
                if(gen_param_count == 5&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER && LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER && LuaAPI.lua_type(L, 4) == LuaTypes.LUA_TBOOLEAN && LuaAPI.lua_type(L, 5) == LuaTypes.LUA_TBOOLEAN) 
                {
                    int _current_id = LuaAPI.xlua_tointeger(L, 2);
                    int _isPass = LuaAPI.xlua_tointeger(L, 3);
                    bool _animation = LuaAPI.lua_toboolean(L, 4);
                    bool _isHaveBox = LuaAPI.lua_toboolean(L, 5);
                    
                    gen_to_be_invoked.StrategyOfPop( _current_id, _isPass, _animation, _isHaveBox );
                    
                    
                    
                    return 0;
                }
                // pop:StrategyOfPop(3, 1, nil) has count 4, but slot 4 is nil rather than a
                // boolean. Neither this branch nor any other matches, so the call ends at the
                // invalid-arguments error.
                if(gen_param_count == 4&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER && LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER && LuaAPI.lua_type(L, 4) == LuaTypes.LUA_TBOOLEAN) 
                {
                    int _current_id = LuaAPI.xlua_tointeger(L, 2);
                    int _isPass = LuaAPI.xlua_tointeger(L, 3);
                    bool _animation = LuaAPI.lua_toboolean(L, 4);
                    
                    gen_to_be_invoked.StrategyOfPop( _current_id, _isPass, _animation, false );
                    
                    
                    
                    return 0;
                }
                if(gen_param_count == 3&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER && LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER) 
                {
                    int _current_id = LuaAPI.xlua_tointeger(L, 2);
                    int _isPass = LuaAPI.xlua_tointeger(L, 3);
                    
                    gen_to_be_invoked.StrategyOfPop( _current_id, _isPass, false, false );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // A count of 2 (the receiver plus one value) or anything over 5 falls through to this
            // error, because no branch handles those counts.
            return LuaAPI.luaL_error(L, "invalid arguments to UIPopsMgr.StrategyOfPop!");
        }
        
        /// <summary>
        /// PopObj comes in through translator.Get. Nothing is returned to Lua, unlike the three
        /// PopObj-taking bindings below that push a GameObject.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CSFunction))]
        static int _m_OnFinishMission(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UIPopsMgr gen_to_be_invoked = (UIPopsMgr)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    PopObj _po;translator.Get(L, 2, out _po);
                    
                    gen_to_be_invoked.OnFinishMission( _po );
                    
                    
                    
                    return 0;
                }
                
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// The JsonObject in slot 2 is handed over through GetObject and a cast. No dispatch is
        /// needed, because only one shape is bound.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CSFunction))]
        static int _m_CreateAchieveBroadCastPop(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UIPopsMgr gen_to_be_invoked = (UIPopsMgr)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    SimpleJson.JsonObject _item = (SimpleJson.JsonObject)translator.GetObject(L, 2, typeof(SimpleJson.JsonObject));
                    
                    gen_to_be_invoked.CreateAchieveBroadCastPop( _item );
                    
                    
                    
                    return 0;
                }
                
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Returns the GameObject built by CreateActivePop to Lua. The result is pushed whatever
        /// its value, so the return count stays 1, and a null result reaches Lua as nil.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CSFunction))]
        static int _m_CreateActivePop(RealStatePtr L)
        {
            
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UIPopsMgr gen_to_be_invoked = (UIPopsMgr)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    PopObj _po;translator.Get(L, 2, out _po);
                    
                        UnityEngine.GameObject gen_ret = gen_to_be_invoked.CreateActivePop( _po );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Same shape as CreateActivePop: one PopObj in, one GameObject out, returned as a single
        /// Lua value.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CSFunction))]
        static int _m_CreateCashPop(RealStatePtr L)
        {
            
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UIPopsMgr gen_to_be_invoked = (UIPopsMgr)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    PopObj _po;translator.Get(L, 2, out _po);
                    
                        UnityEngine.GameObject gen_ret = gen_to_be_invoked.CreateCashPop( _po );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Takes one PopObj and pushes the GameObject CreatePop returns, so the Lua caller can keep
        /// a reference to it.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CSFunction))]
        static int _m_CreatePop(RealStatePtr L)
        {
            
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UIPopsMgr gen_to_be_invoked = (UIPopsMgr)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    PopObj _po;translator.Get(L, 2, out _po);
                    
                        UnityEngine.GameObject gen_ret = gen_to_be_invoked.CreatePop( _po );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Slot 2 is the path string. Every argument from slot 3 upward is gathered into the string
        /// array that the C# method takes as its second parameter.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CSFunction))]
        static int _m_CreateNormalPop(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UIPopsMgr gen_to_be_invoked = (UIPopsMgr)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    string _path = LuaAPI.lua_tostring(L, 2);
                    // GetParams collects slots 3 through the top of the stack.
                    // pop:CreateNormalPop(p, "a", "b") therefore yields a two-element array, and
                    // pop:CreateNormalPop(p) yields an empty one.
                    string[] _param = translator.GetParams<string>(L, 3);
                    
                    gen_to_be_invoked.CreateNormalPop( _path, _param );
                    
                    
                    
                    return 0;
                }
                
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Dispatch chain for CreateGuideOnlyArrow, from the full four-value form down to the
        /// target alone. The defaults are 50f for the angle, EN_POS.NONE for the position and 5f
        /// for the delay. For example, pop:CreateGuideOnlyArrow(t) has count 2 and calls
        /// CreateGuideOnlyArrow(t, 50f, EN_POS.NONE, 5f).
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CSFunction))]
        static int _m_CreateGuideOnlyArrow(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UIPopsMgr gen_to_be_invoked = (UIPopsMgr)translator.FastGetCSObj(L, 1);
            
            
			    int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 5&& translator.Assignable<UnityEngine.Transform>(L, 2)&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER && translator.Assignable<EN_POS>(L, 4)&& LuaAPI.lua_type(L, 5) == LuaTypes.LUA_TNUMBER) 
                {
                    UnityEngine.Transform _target_t = (UnityEngine.Transform)translator.GetObject(L, 2, typeof(UnityEngine.Transform));
                    // lua_tonumber returns a double, and the cast to float narrows it, so angle
                    // values with many significant digits lose precision.
                    float _angle = (float)LuaAPI.lua_tonumber(L, 3);
                    EN_POS _pos;translator.Get(L, 4, out _pos);
                    float _delay = (float)LuaAPI.lua_tonumber(L, 5);
                    
                    gen_to_be_invoked.CreateGuideOnlyArrow( _target_t, _angle, _pos, _delay );
                    
                    
                    
                    return 0;
                }
                if(gen_param_count == 4&& translator.Assignable<UnityEngine.Transform>(L, 2)&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER && translator.Assignable<EN_POS>(L, 4)) 
                {
                    UnityEngine.Transform _target_t = (UnityEngine.Transform)translator.GetObject(L, 2, typeof(UnityEngine.Transform));
                    float _angle = (float)LuaAPI.lua_tonumber(L, 3);
                    EN_POS _pos;translator.Get(L, 4, out _pos);
                    
                    // Three values are given, so only the delay falls back to 5f.
                    gen_to_be_invoked.CreateGuideOnlyArrow( _target_t, _angle, _pos, 5f );
                    
                    
                    
                    return 0;
                }
                if(gen_param_count == 3&& translator.Assignable<UnityEngine.Transform>(L, 2)&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER) 
                {
                    UnityEngine.Transform _target_t = (UnityEngine.Transform)translator.GetObject(L, 2, typeof(UnityEngine.Transform));
                    float _angle = (float)LuaAPI.lua_tonumber(L, 3);
                    
                    gen_to_be_invoked.CreateGuideOnlyArrow( _target_t, _angle, EN_POS.NONE, 5f );
                    
                    
                    
                    return 0;
                }
                if(gen_param_count == 2&& translator.Assignable<UnityEngine.Transform>(L, 2)) 
                {
                    UnityEngine.Transform _target_t = (UnityEngine.Transform)translator.GetObject(L, 2, typeof(UnityEngine.Transform));
                    
                    gen_to_be_invoked.CreateGuideOnlyArrow( _target_t, 50f, EN_POS.NONE, 5f );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to UIPopsMgr.CreateGuideOnlyArrow!");
        }
        
        /// <summary>
        /// Same pattern as CreateGuideOnlyArrow with an extra text slot after the target. Its
        /// default delay is 3.5f rather than 5f, while the angle and position defaults stay 50f and
        /// EN_POS.NONE.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CSFunction))]
        static int _m_CreateGuideArrow(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UIPopsMgr gen_to_be_invoked = (UIPopsMgr)translator.FastGetCSObj(L, 1);
            
            
			    int gen_param_count = LuaAPI.lua_gettop(L);
            
                // The text slot accepts nil or a string. lua_type must report exactly a string, so
                // a Lua number there fails the test and is not coerced to text on this path.
                if(gen_param_count == 6&& translator.Assignable<UnityEngine.Transform>(L, 2)&& (LuaAPI.lua_isnil(L, 3) || LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TSTRING)&& LuaAPI.lua_type(L, 4) == LuaTypes.LUA_TNUMBER && translator.Assignable<EN_POS>(L, 5)&& LuaAPI.lua_type(L, 6) == LuaTypes.LUA_TNUMBER) 
                {
                    UnityEngine.Transform _target_t = (UnityEngine.Transform)translator.GetObject(L, 2, typeof(UnityEngine.Transform));
                    string _txt = LuaAPI.lua_tostring(L, 3);
                    float _angle = (float)LuaAPI.lua_tonumber(L, 4);
                    EN_POS _pos;translator.Get(L, 5, out _pos);
                    float _delay = (float)LuaAPI.lua_tonumber(L, 6);
                    
                    gen_to_be_invoked.CreateGuideArrow( _target_t, _txt, _angle, _pos, _delay );
                    
                    
                    
                    return 0;
                }
                if(gen_param_count == 5&& translator.Assignable<UnityEngine.Transform>(L, 2)&& (LuaAPI.lua_isnil(L, 3) || LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TSTRING)&& LuaAPI.lua_type(L, 4) == LuaTypes.LUA_TNUMBER && translator.Assignable<EN_POS>(L, 5)) 
                {
                    UnityEngine.Transform _target_t = (UnityEngine.Transform)translator.GetObject(L, 2, typeof(UnityEngine.Transform));
                    string _txt = LuaAPI.lua_tostring(L, 3);
                    float _angle = (float)LuaAPI.lua_tonumber(L, 4);
                    EN_POS _pos;translator.Get(L, 5, out _pos);
                    
                    // Four values after the receiver: only the delay is defaulted, to 3.5f.
                    gen_to_be_invoked.CreateGuideArrow( _target_t, _txt, _angle, _pos, 3.5f );
                    
                    
                    
                    return 0;
                }
                if(gen_param_count == 4&& translator.Assignable<UnityEngine.Transform>(L, 2)&& (LuaAPI.lua_isnil(L, 3) || LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TSTRING)&& LuaAPI.lua_type(L, 4) == LuaTypes.LUA_TNUMBER) 
                {
                    UnityEngine.Transform _target_t = (UnityEngine.Transform)translator.GetObject(L, 2, typeof(UnityEngine.Transform));
                    string _txt = LuaAPI.lua_tostring(L, 3);
                    float _angle = (float)LuaAPI.lua_tonumber(L, 4);
                    
                    gen_to_be_invoked.CreateGuideArrow( _target_t, _txt, _angle, EN_POS.NONE, 3.5f );
                    
                    
                    
                    return 0;
                }
                // The shortest accepted form needs the target and the text slot.
                // pop:CreateGuideArrow(t) has count 2, which no branch takes, and ends at the
                // invalid-arguments error.
                if(gen_param_count == 3&& translator.Assignable<UnityEngine.Transform>(L, 2)&& (LuaAPI.lua_isnil(L, 3) || LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TSTRING)) 
                {
                    UnityEngine.Transform _target_t = (UnityEngine.Transform)translator.GetObject(L, 2, typeof(UnityEngine.Transform));
                    string _txt = LuaAPI.lua_tostring(L, 3);
                    
                    gen_to_be_invoked.CreateGuideArrow( _target_t, _txt, 50f, EN_POS.NONE, 3.5f );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to UIPopsMgr.CreateGuideArrow!");
        }
        
        /// <summary>
        /// Reads an int from slot 2 and a string from slot 3 with no checks. A nil or missing slot
        /// 3 gives a null string.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CSFunction))]
        static int _m_CreateActionPop(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UIPopsMgr gen_to_be_invoked = (UIPopsMgr)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    int _breakLevel = LuaAPI.xlua_tointeger(L, 2);
                    string _photo = LuaAPI.lua_tostring(L, 3);
                    
                    gen_to_be_invoked.CreateActionPop( _breakLevel, _photo );
                    
                    
                    
                    return 0;
                }
                
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Argument-free forwarder to ShowVipLimitPop.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CSFunction))]
        static int _m_ShowVipLimitPop(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UIPopsMgr gen_to_be_invoked = (UIPopsMgr)translator.FastGetCSObj(L, 1);
                
                gen_to_be_invoked.ShowVipLimitPop(  );
                
                
                
                return 0;
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Three call shapes for CreateVoucherPop. Dropping arguments from the end sets the count
        /// to 0 and the callback to null, so pop:CreateVoucherPop(kind) calls
        /// CreateVoucherPop(kind, 0, null).
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CSFunction))]
        static int _m_CreateVoucherPop(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UIPopsMgr gen_to_be_invoked = (UIPopsMgr)translator.FastGetCSObj(L, 1);
            
            
			    int gen_param_count = LuaAPI.lua_gettop(L);
            
                // Assignable checks that slot 2 can become a UIVoucherPop.OpenType, and
                // translator.Get then performs the conversion inside the branch.
                if(gen_param_count == 4&& translator.Assignable<UIVoucherPop.OpenType>(L, 2)&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER && translator.Assignable<System.Action>(L, 4)) 
                {
                    UIVoucherPop.OpenType _type;translator.Get(L, 2, out _type);
                    int _count = LuaAPI.xlua_tointeger(L, 3);
                    System.Action _OnSelect = translator.GetDelegate<System.Action>(L, 4);
                    
                    gen_to_be_invoked.CreateVoucherPop( _type, _count, _OnSelect );
                    
                    
                    
                    return 0;
                }
                if(gen_param_count == 3&& translator.Assignable<UIVoucherPop.OpenType>(L, 2)&& LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER) 
                {
                    UIVoucherPop.OpenType _type;translator.Get(L, 2, out _type);
                    int _count = LuaAPI.xlua_tointeger(L, 3);
                    
                    gen_to_be_invoked.CreateVoucherPop( _type, _count, (System.Action)null );
                    
                    
                    
                    return 0;
                }
                if(gen_param_count == 2&& translator.Assignable<UIVoucherPop.OpenType>(L, 2)) 
                {
                    UIVoucherPop.OpenType _type;translator.Get(L, 2, out _type);
                    
                    gen_to_be_invoked.CreateVoucherPop( _type, 0, (System.Action)null );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached when slot 2 is not an OpenType, slot 3 is not a number, or the count is
            // outside 2 to 4.
            return LuaAPI.luaL_error(L, "invalid arguments to UIPopsMgr.CreateVoucherPop!");
        }
        
        /// <summary>
        /// One PopObj in and nothing back. Unlike CreatePop, this binding pushes no result.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CSFunction))]
        static int _m_CreateRoomUnlockPop(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UIPopsMgr gen_to_be_invoked = (UIPopsMgr)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    PopObj _po;translator.Get(L, 2, out _po);
                    
                    gen_to_be_invoked.CreateRoomUnlockPop( _po );
                    
                    
                    
                    return 0;
                }
                
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Takes an InitType and an optional callback. When the callback is omitted, the C# method
        /// receives null.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CSFunction))]
        static int _m_CreateUserAgreement(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UIPopsMgr gen_to_be_invoked = (UIPopsMgr)translator.FastGetCSObj(L, 1);
            
            
			    int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 3&& translator.Assignable<UIUserAgreement.InitType>(L, 2)&& translator.Assignable<System.Action>(L, 3)) 
                {
                    UIUserAgreement.InitType _init_type;translator.Get(L, 2, out _init_type);
                    System.Action _action = translator.GetDelegate<System.Action>(L, 3);
                    
                    gen_to_be_invoked.CreateUserAgreement( _init_type, _action );
                    
                    
                    
                    return 0;
                }
                if(gen_param_count == 2&& translator.Assignable<UIUserAgreement.InitType>(L, 2)) 
                {
                    UIUserAgreement.InitType _init_type;translator.Get(L, 2, out _init_type);
                    
                    gen_to_be_invoked.CreateUserAgreement( _init_type, (System.Action)null );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // A call with the receiver alone, or with more than two arguments, has no matching
            // branch and ends here.
            return LuaAPI.luaL_error(L, "invalid arguments to UIPopsMgr.CreateUserAgreement!");
        }
        
        /// <summary>
        /// CreateAskPop needs the message and at least the first callback; the second callback
        /// defaults to null. pop:CreateAskPop("msg") has count 2, which neither branch accepts, so
        /// it raises the invalid-arguments error.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CSFunction))]
        static int _m_CreateAskPop(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UIPopsMgr gen_to_be_invoked = (UIPopsMgr)translator.FastGetCSObj(L, 1);
            
            
			    int gen_param_count = LuaAPI.lua_gettop(L);
            
                // The message slot may be nil, which gives a null message. It must not be a
                // number, because lua_type has to report a string.
                if(gen_param_count == 4&& (LuaAPI.lua_isnil(L, 2) || LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TSTRING)&& translator.Assignable<System.Action>(L, 3)&& translator.Assignable<System.Action>(L, 4)) 
                {
                    string _message = LuaAPI.lua_tostring(L, 2);
                    System.Action _onTrue = translator.GetDelegate<System.Action>(L, 3);
                    System.Action _onFalse = translator.GetDelegate<System.Action>(L, 4);
                    
                    gen_to_be_invoked.CreateAskPop( _message, _onTrue, _onFalse );
                    
                    
                    
                    return 0;
                }
                if(gen_param_count == 3&& (LuaAPI.lua_isnil(L, 2) || LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TSTRING)&& translator.Assignable<System.Action>(L, 3)) 
                {
                    string _message = LuaAPI.lua_tostring(L, 2);
                    System.Action _onTrue = translator.GetDelegate<System.Action>(L, 3);
                    
                    gen_to_be_invoked.CreateAskPop( _message, _onTrue, (System.Action)null );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to UIPopsMgr.CreateAskPop!");
        }
        
        /// <summary>
        /// Two strings read with lua_tostring and no checks. A missing slot gives null, and a Lua
        /// number is turned into its string form by lua_tostring.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CSFunction))]
        static int _m_ShowRuleDescribe(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UIPopsMgr gen_to_be_invoked = (UIPopsMgr)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    string __path = LuaAPI.lua_tostring(L, 2);
                    string __describe = LuaAPI.lua_tostring(L, 3);
                    
                    gen_to_be_invoked.ShowRuleDescribe( __path, __describe );
                    
                    
                    
                    return 0;
                }
                
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Same two-string shape as ShowRuleDescribe, forwarding to ShowActiveRule.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CSFunction))]
        static int _m_ShowActiveRule(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UIPopsMgr gen_to_be_invoked = (UIPopsMgr)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    string __path = LuaAPI.lua_tostring(L, 2);
                    string __describe = LuaAPI.lua_tostring(L, 3);
                    
                    gen_to_be_invoked.ShowActiveRule( __path, __describe );
                    
                    
                    
                    return 0;
                }
                
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Same two-string shape again, forwarding to ShowDragonRuleDescribe.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CSFunction))]
        static int _m_ShowDragonRuleDescribe(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UIPopsMgr gen_to_be_invoked = (UIPopsMgr)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    string __path = LuaAPI.lua_tostring(L, 2);
                    string __describe = LuaAPI.lua_tostring(L, 3);
                    
                    gen_to_be_invoked.ShowDragonRuleDescribe( __path, __describe );
                    
                    
                    
                    return 0;
                }
                
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Two call shapes: id, message and an int type, or id and message with the type defaulting
        /// to 0. For example, pop:ShowPlayBoss(4, "x") calls ShowPlayBoss(4, "x", 0).
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CSFunction))]
        static int _m_ShowPlayBoss(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UIPopsMgr gen_to_be_invoked = (UIPopsMgr)translator.FastGetCSObj(L, 1);
            
            
			    int gen_param_count = LuaAPI.lua_gettop(L);
            
                // Slot 2 must be a number, slot 3 nil or a string, and slot 4 a number. Any other
                // mix of these four values fails, even when the count is right.
                if(gen_param_count == 4&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER&& (LuaAPI.lua_isnil(L, 3) || LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TSTRING)&& LuaAPI.lua_type(L, 4) == LuaTypes.LUA_TNUMBER) 
                {
                    int _id = LuaAPI.xlua_tointeger(L, 2);
                    string _msg = LuaAPI.lua_tostring(L, 3);
                    int _other_type = LuaAPI.xlua_tointeger(L, 4);
                    
                    gen_to_be_invoked.ShowPlayBoss( _id, _msg, _other_type );
                    
                    
                    
                    return 0;
                }
                if(gen_param_count == 3&& LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER&& (LuaAPI.lua_isnil(L, 3) || LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TSTRING)) 
                {
                    int _id = LuaAPI.xlua_tointeger(L, 2);
                    string _msg = LuaAPI.lua_tostring(L, 3);
                    
                    gen_to_be_invoked.ShowPlayBoss( _id, _msg, 0 );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // pop:ShowPlayBoss(4) has count 2 and matches neither shape, so it ends here.
            return LuaAPI.luaL_error(L, "invalid arguments to UIPopsMgr.ShowPlayBoss!");
        }
        
        /// <summary>
        /// A single int argument, read without a type check and passed to CreateUIAgreementMsgPop.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CSFunction))]
        static int _m_CreateUIAgreementMsgPop(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UIPopsMgr gen_to_be_invoked = (UIPopsMgr)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    // With no count check, a missing slot 2 is still read, and the method receives
                    // whatever xlua_tointeger yields for it.
                    int _type = LuaAPI.xlua_tointeger(L, 2);
                    
                    gen_to_be_invoked.CreateUIAgreementMsgPop( _type );
                    
                    
                    
                    return 0;
                }
                
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        /// <summary>
        /// Getter for the AwardPopEndAction member. Lua reads pop.AwardPopEndAction and receives
        /// whatever Push produces for the Queue&lt;Action&gt; the member holds.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CSFunction))]
        static int _g_get_AwardPopEndAction(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UIPopsMgr gen_to_be_invoked = (UIPopsMgr)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.AwardPopEndAction);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // The return of 1 sits after the try block, so it runs only when the push succeeded.
            return 1;
        }
        
        
        /// <summary>
        /// Setter for AwardPopEndAction. Lua writes pop.AwardPopEndAction = q, which places the
        /// receiver in slot 1 and the new value in slot 2.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CSFunction))]
        static int _s_set_AwardPopEndAction(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UIPopsMgr gen_to_be_invoked = (UIPopsMgr)translator.FastGetCSObj(L, 1);
                // If the fetched object is not a Queue<Action>, the cast throws before the
                // assignment. The member then keeps its old value, and Lua gets an error.
                gen_to_be_invoked.AwardPopEndAction = (System.Collections.Generic.Queue<System.Action>)translator.GetObject(L, 2, typeof(System.Collections.Generic.Queue<System.Action>));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // A setter hands no values back to Lua.
            return 0;
        }
    }
}
