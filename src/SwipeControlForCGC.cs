using UnityEngine;

/// <summary>
/// The Cash/Gold/Convert strip's pager: the same pager as the free cash strip's, under its own
/// shared instance, so each strip pages on its own in the one scene.
/// </summary>
public class SwipeControlForCGC : SwipeControlForFreeCash
{
	private static SwipeControlForCGC _cgcInstance = null;
	public static new SwipeControlForCGC SharedInstance
	{
		get
		{
			if (_cgcInstance == null)
			{
				_cgcInstance = FindObjectOfType(typeof(SwipeControlForCGC)) as SwipeControlForCGC;
			}

			return _cgcInstance;
		}
	}
}
