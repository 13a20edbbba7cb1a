// Stand-in for the EasyTouch asset (HedgehogTeam.EasyTouch): the touch-start and touch-up events,
// raised by the host when the pointer goes down or up.
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    public class Gesture
    {
        public Vector2 position;
    }

    public static class EasyTouch
    {
        public delegate void TouchHandler(Gesture gesture);
        public static event TouchHandler On_TouchStart;
        public static event TouchHandler On_TouchUp;

        public static void RaiseTouchStart(Gesture gesture) => On_TouchStart?.Invoke(gesture);
        public static void RaiseTouchUp(Gesture gesture) => On_TouchUp?.Invoke(gesture);
    }
}
