/*
 * Holds one row of firing settings; Analysic copies twenty fields into properties of the same
 * name, each read with the getter for its type. bulletNum, bulletRadian and moveType are ints.
 * bulletSpeed, netRange and the collect, bullet and particle times are floats. isTrigger,
 * isTarget, isMove and isBound come through GetBool. The remaining eight are paths, sound names
 * and UI names kept as strings.
 */
using FrameWork;
using SimpleJson;
using UnityEngine;

public class BulletTemplate : ITemplate
{
	
	public BulletTemplate()
	{
	}

	public void Analysic(int id, JsonObject js)
	{
		ID = id;
	    // Each JSON key here matches its property name, so adding a field needs a new property and
	    // a line in this list with the same key.
	    bulletNum = Utils.GetInt(js, "bulletNum");
	    bulletRadian = Utils.GetInt(js, "bulletRadian");
	    bulletPath = Utils.GetString(js, "bulletPath");
	    fireSoundPath = Utils.GetString(js, "fireSoundPath");
	    soundBoy = Utils.GetString(js, "soundBoy");
	    soundGirl = Utils.GetString(js, "soundGirl");
	    bulletSpeed = Utils.GetFloat(js, "bulletSpeed");
	    particlePath = Utils.GetString(js, "particlePath");
	    activeUI = Utils.GetString(js, "activeUI");
	    activePic = Utils.GetString(js, "activePic");
	    netRange = Utils.GetFloat(js, "netRange");
	    netSoundPath = Utils.GetString(js, "netSoundPath");
	    isTrigger = Utils.GetBool(js, "isTrigger");
	    isTarget = Utils.GetBool(js, "isTarget");
	    isMove = Utils.GetBool(js, "isMove");
	    isBound = Utils.GetBool(js, "isBound");
	    collectTime = Utils.GetFloat(js, "collectTime");
	    bulletTime = Utils.GetFloat(js, "bulletTime");
	    particleTime = Utils.GetFloat(js, "particleTime");
	    moveType = Utils.GetInt(js, "moveType");


	}
	
	
	/// <summary>
	/// ID
	/// </summary>
	public int ID { get; private set; }

	public int bulletNum { get; private set; }
	
	public int bulletRadian { get; private set; }
	
	public string bulletPath { get; private set; }
	
	public string fireSoundPath { get; private set; }
	
	public string soundBoy { get; private set; }
	
	public string soundGirl { get; private set; }
	
	public float bulletSpeed { get; private set; }
	
	public string particlePath { get; private set; }
	
	public string activeUI { get; private set; }
	
	public string activePic { get; private set; }
	
	public float netRange { get; private set; }
	
	public string netSoundPath { get; private set; }
	
	public bool isTrigger { get; private set; }
	
	public bool isTarget { get; private set; }
	
	public bool isMove { get; private set; }
	
	public bool isBound { get; private set; }
	
	public float collectTime { get; private set; }
	
	public float bulletTime { get; private set; }
	
	public float particleTime { get; private set; }
	
	public int moveType { get; private set; }
}
