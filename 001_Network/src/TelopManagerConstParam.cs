/*
 * Serializable holder of telop state values and three adjustable float timing and movement
 * settings.
 */
using System;

[Serializable]
public class TelopManagerConstParam
{
	public enum STATE
	{
		NONE = 0,
		INIT,
	    IN,
	    WAIT,
	    MOVE,
	    NEXT_SETTING
	}

    public float TELOP_MARGIN_OFFSET_END = 3;
    public float TELOP_WAIT_TIME = 0.5f;
    public float TELOP_MOVE_WIDTH = 100;
}
