/// <summary>
/// Event codes run from 1 to 23 with no gaps and are stored as bytes; none is zero, so
/// default(InGameEvents) matches no named member.
/// </summary>
public enum InGameEvents : byte
{
    OnCircleClick = 1,
    OnCircleDrag = 2,
    OnCirclePressDown = 3,
    OnCirclePressUp = 4,
    OnHoldCircle = 5,
    OnUnholdCircle = 6,
    OnFireWheelStart = 7,
    OnFireWheelFinish = 8,
    OnStartPlaying = 9,
    OnPause = 10,
    OnResume = 11,
    OnContinue = 12,
    OnTimeIsOver = 13,
    OnCountDownDone = 14,
    OnRetry = 15,
    OnFireLittleWheel = 16,
    OnFireMiddleWheel = 17,
    OnFireLargeWheel = 18,
    OnDoubleStrike = 19,
    OnTrippleStrike = 20,
    OnLuckyStrike = 21,
    OnTrafficLights = 22,
    OnOwnRecordUpdated = 23,
}
