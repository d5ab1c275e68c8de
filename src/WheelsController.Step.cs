using UnityEngine;

public partial class WheelsController
{
	/// <summary>
	/// The tapped circle takes the colour at the head of the waiting buffer, each buffer circle the
	/// colour of the one behind it, and the last one a new colour; the counter waits for the create
	/// animation, each size update and the buffer show.
	/// </summary>
	private void PrepareStep()
	{
		var buffer = WaitingBuffer.Instance.Circles;
		var last = buffer.Length - 1;
		CurrentStepData = new StepData[buffer.Length + 1];
		CurrentStepData[0] = new StepData(ActiveCircle, buffer[0].SelfColor, HideCircle, ShowCircleAnimated);
		for(var i = 0; i < last; i++)
		{
			CurrentStepData[i + 1] = new StepData(buffer[i], buffer[i + 1].SelfColor, null, UpdateCircleSize);
		}
		CurrentStepData[last + 1] = new StepData(buffer[last], buffer[last].SelfColor, HideBufferCircle, ShowBufferCircle);
		StepDataCounter = CurrentStepData.Length;
	}
}
