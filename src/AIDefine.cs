/*
 * Static tuning constants for the computer-controlled player. Single floats are percentage rates,
 * and most two-element arrays hold a lower and an upper bound, for times in seconds or fire angles
 * in degrees. Item ids and rates share one flat list.
 */
using UnityEngine;

public class AIDefine {
	
	public static readonly float ACTION_RATE_FIREANGLE = 80; //选择发射子弹角度的比例
	public static readonly float ACTION_RATE_USEITEM = 30; //使用技能的比例
	
	public static readonly float[] ACTION_TIME_FIREPUASE = {0, 1}; //发射最短停顿时间区间
	public static readonly float[] ACTION_TIME_FIRE ={2, 5}; //两次发射最短时间随机区间
	public static readonly float[] ACTION_TIME_FIREDELAY = new float[2]; //两次发射最大时间延迟, 用于不发呆的玩家 
	public static readonly float[] ACTION_TIME_EXITTABLE ={5, 10}; //查看自己退出桌子的时间区间
	
	public static readonly float[] ACTION_RATE_ITEMID = { //技能id对应的使用比例
		0, 30, 
		4011, 1,
		0, 50,
		4012, 30,
		100, 4012, 1,
		0, 80,
		4011};

	public static readonly float[] ACTION_ANGLE_FIREANGLE ={-60, 60}; //发射角度随机区间
	public static readonly int[] ACTION_NUM_LOOKAT_LIMIT ={1,5};  //看别人发射的次数进行发射的概率

}
