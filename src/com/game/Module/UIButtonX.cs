/*
 * Shows target only while this widget is held: Awake hides it, and OnPress matches it to the press
 * state.
 */
using UnityEngine;

namespace com.game.module{
	[AddComponentMenu("NGUI/UI/ButtonX")]
	public class UIButtonX : UIWidgetContainer{
		public GameObject target;
		
		void Awake(){
			NGUITools.SetActive(target, false);
		}
		void OnPress(bool pressed){
			if(target.activeSelf != pressed){
				NGUITools.SetActive(target, pressed);
			}
		}
	}
}
