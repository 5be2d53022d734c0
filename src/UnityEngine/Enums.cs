/// <summary>
/// Holds shared enums: two lighting model names, UI tween screen states, and the tween settings for
/// playback direction, what happens on enable and disable, and which input triggers a tween.
/// </summary>
public enum LuxLightingModels{
     BlinnPhong, CookTorrence
}

namespace UnityEngine {
    /// <summary>
    /// A parameterless callback with no return value, used to run a state action.
    /// </summary>
    public delegate void CurrentState();

    public enum LEANTWEEN_STATES{
        NONE,
        SHOW_WAVE_COMPLETE,
        SHOW_WAVE_FAILED,
        SHOW_LEVEL_SCREEN,
        SHOW_SETTINGS_BUTTON,
        SHOW_MOREGAMES_BUTTON,
        SHOW_ARE_YOU_SURE_SCREEN,
        DISABLE_ARE_YOU_SURE_SCREEN,
        SHOW_TARGET_INFO_SCREEN,
        DISABLE_TARGET_INFO_SCREEN,
        SHOW_HEALTH_PURCHASE_SCREEN
    }
}

namespace AnimationOrTween
{
	// Direction that the tweens should play
	public enum Direction
	{
		/// <summary>
		/// Reverse and Forward are -1 and 1, so the value's sign can be read as a playback
		/// direction.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	// What to do when the tweens are enabled
	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
	}


	// What to do when the tweens are disabled
	public enum DisableCondition
	{
		/// <summary>
		/// Like Direction, the sign tells which finished direction causes the object to be
		/// disabled.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	public enum Trigger
	{
		OnClick = 0,
		OnHover = 1,
		OnPress = 2,
		OnHoverTrue = 3,
		OnHoverFalse = 4,
		OnPressTrue = 5,
		OnPressFalse = 6,
		OnActivate = 7,
		OnActivateTrue = 8,
		OnActivateFalse = 9,
		OnDoubleClick = 10,
		OnSelect = 11,
		OnSelectTrue = 12,
		OnSelectFalse = 13,
	}
}
