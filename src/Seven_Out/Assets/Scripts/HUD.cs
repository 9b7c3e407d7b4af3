/*
 * Base for UI managers that SevenOutManager initializes at startup; Init does nothing here.
 */
using UnityEngine;

public class HUD : MonoBehaviour
{
	public virtual void Init()
	{

	}
}
