/*
 * Gesture handler interfaces, one per EasyTouch gesture family (tap, long tap, swipe and pinch).
 * Every method takes the EasyTouch Gesture. Two parameterless delegates cover input being pressed
 * and unpressed.
 */
using HedgehogTeam.EasyTouch;

public delegate void InputPressedDelegate();

public delegate void InputUnpressedDelegate();

public interface ITapGestureHandler
{
    void OnTap(Gesture gesture);
}

public interface ILongTapGestureHandler
{
    void OnLongTapStart(Gesture gesture);

    void OnLongTap(Gesture gesture);

    void OnLongTapEnd(Gesture gesture);
}

public interface ISwipeGestureHandler
{
    /// <summary>
    /// Swipe handlers also get the touch start that comes before a swipe.
    /// </summary>
    void OnTouchStart(Gesture gesture);

    void OnSwipeStart(Gesture gesture);

    void OnSwipe(Gesture gesture);

    void OnSwipeEnd(Gesture gesture);
}

public interface IPinchGestureHandler
{
    /// <summary>
    /// Pinch handlers also get two-finger touch start and touch up.
    /// </summary>
    void OnTouchStart2Fingers(Gesture gesture);

    void OnTouchUp2Fingers(Gesture gesture);

    void OnPinchIn(Gesture gesture);

    void OnPinchOut(Gesture gesture);

    void OnPinchEnd(Gesture gesture);
}
