/*
 * Holds a duration split into day, hour, minute and second counts.
 */
using UnityEngine;
namespace com.game.utils{
  public  class TimeProp
  {
	   public	 int Days=0;
	   public	 int Hours=0;
	   public	 int Minutes=0;
	   public	 int Seconds=0;
  }
}
