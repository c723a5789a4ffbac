/*
 * Runs the audio steps of a story script. PlayAudioAction reads a sound name, a type code and a
 * duration from its XML node, then plays the sound through SoundMgr as scene, skill, UI or CG
 * audio. SceneAudioAction either switches scene volume or stops CG sounds. Every CG sound name
 * goes into one static list shared by all PlayAudioAction instances. StopAllCGAudio stops each
 * sound in that list and then empties it, and SceneAudioAction type 2 reaches the list only
 * through that method.
 */
using System;
using Com.Game.Module.SystemSetting;
using com.game.module.test;
using com.game.manager;
using Com.Game.Module.Manager;
using System.Collections.Generic;
using Com.Game;
using com.game.sound;
using com.game.utils;
namespace Com.Game.Module.Story
{
	/// <summary>
	/// 播放音效
	/// 1：背景音乐（循环）
	/// 2：技能音效（播放一次）
	/// 3：UI音乐（播放一次，在UI界面）
	/// </summary>
	public class PlayAudioAction:BaseAction
	{
		private string name;
		private byte type;
		private float time;
		
		public override bool CanInterrupt
		{
			get
			{
				return finished || block;
			}
		}
		
		public override void ParseNode (XMLNode node)
		{
			base.ParseNode (node);
			name = GetString(node.GetNode("a2>0"));
			type = Convert.ToByte(GetString(node.GetNode("a1>0")));
			time=Convert.ToSingle(GetString(node.GetNode("a3>0")));
		}
		/// <summary>
		/// The list is created on the first type 4 run and stays null until then, so StopAllCGAudio
		/// does nothing before any CG sound has played.
		/// </summary>
		static List<string> sounds=null;
		
		static public void StopAllCGAudio ()
		{
			if (sounds!=null)
			{
				foreach(string name in sounds)
				{
					SoundMgr.Instance.Stop(name);
				
				}
				sounds.Clear();
			}
			
		}
		
		public override void Run ()
		{
			switch (type) {
			case 1:
				SoundMgr.Instance.PlaySceneAudio(name,true);
				break;
			case 2:
				SoundMgr.Instance.PlaySkillAudio(name);
				break;
			case 3:
				SoundMgr.Instance.PlayUIAudio(name);
				break;
			case 4:
				SoundMgr.Instance.PlayCGAudio(name);
				if (sounds==null)
				{
					sounds=new List<string>();
				}
				sounds.Add(name);
				break;
			default:
				break;
			}
			
			// Only CG sounds get a timed stop. A time of 0 or less leaves the sound playing until
			// StopAllCGAudio, and the name stays in the list after the timer fires.
			if (type==4 && time>0)
			{
				vp_Timer.In(time, delegate(){
					SoundMgr.Instance.Stop(name);
				});
			}
			
			Finish ();
		}
	}

	public class SceneAudioAction : BaseAction
	{
		private int value;
		private int type;

		public override void ParseNode (XMLNode node)
		{
			type = Convert.ToByte (GetString (node.GetNode ("a2>0")));
			value = Convert.ToByte (GetString (node.GetNode ("a1>0")));
		}

		public override void Run ()
		{
			switch (type) {
			case 1:
				{
					// A value of 0 mutes scene volume, and any other value turns it back on.
					if (value == 0) {
						Singleton<SystemSettingMode>.Instance.CloseSceneVolumn ();
					} else {
						Singleton<SystemSettingMode>.Instance.OpenSceneVolumn ();
					}
					break;
				}
			case 2:
				PlayAudioAction.StopAllCGAudio();
				break;
			}
		}
	}


}
