/*
 * Drives a display placed in UI. Each frame it passes deltaTime to the display's Update, and each
 * physics step it asks the display to check for asset replacement.
 */
using UnityEngine;
using com.u3d.bases.display;

internal class UIUpdate : MonoBehaviour
{
	private BaseDisplay display;

	public void SetTarget(BaseDisplay display)
	{
		this.display = display;
	}

	private void FixedUpdate()
	{
		if (display != null)
		{
			display.CheckReplaceAssets();
		}
	}

	private void Update()
	{
		display.Update(Time.deltaTime);
	}
}
