using System.Drawing;
using IpptCtrl.Tools;

namespace IpptCtrl.Buttons
{
	/// <summary>
	/// Key button with an LED. The constructor's images are the unlit ones; SetGreenStates and
	/// SetRedStates give the lit ones. The LED shows one colour steadily or blinks it, driven by
	/// TimerController.
	/// </summary>
	public class MultiStateButton : BaseButton, IPulsable
	{
		#region Public Enums

		public enum ELedColors
		{
			LED_NONE, LED_GREEN, LED_RED
		}

		public enum EBlinkModes
		{
			MODE_CONSTANT, MODE_SLOW, MODE_FAST
		}

		#endregion

		#region Private Constants
		/// <summary>
		/// Timer steps per lit or dark phase: of the 16 steps, the slow blink is lit on 0-7 and dark
		/// on 8-15, and the fast blink changes every 2 steps.
		/// </summary>
		private const int SLOW_PHASE_STEPS = 8;
		private const int FAST_PHASE_STEPS = 2;
		#endregion

		#region Constructors

		public MultiStateButton(string inUp, string inOver, string inDown, string inDisabled) :
			base(inUp, inOver, inDown, inDisabled)
		{
		}

		#endregion

		#region Public Methods

		public void SetGreenStates(string inUp, string inOver, string inDown)
		{
			SetLedStates(ELedColors.LED_GREEN, inUp, inOver, inDown);
		}

		public void SetRedStates(string inUp, string inOver, string inDown)
		{
			SetLedStates(ELedColors.LED_RED, inUp, inOver, inDown);
		}

		/// <summary>
		/// MODE_CONSTANT lights the LED steadily in inColor; the other modes blink it.
		/// </summary>
		public void StartBlink(ELedColors inColor, EBlinkModes inMode)
		{
			mBlinkColor = inColor;
			mBlinkMode = inMode;
			if (inMode == EBlinkModes.MODE_CONSTANT)
			{
				StopBlink(inColor);
			}
			else
			{
				TimerController.AddListener(this);
			}
		}

		/// <summary>
		/// Stops blinking and shows inColor steadily; LED_NONE is unlit.
		/// </summary>
		public void StopBlink(ELedColors inColor)
		{
			TimerController.RemoveListener(this);
			ShowLed(inColor);
		}

		public void OnTimerPulsed(int inStep)
		{
			int phaseSteps = (mBlinkMode == EBlinkModes.MODE_FAST) ? FAST_PHASE_STEPS : SLOW_PHASE_STEPS;
			ShowLed(((inStep / phaseSteps) % 2 == 0) ? mBlinkColor : ELedColors.LED_NONE);
		}

		#endregion

		#region Protected Members

		protected void SetLedStates(ELedColors inColor, string inUp, string inOver, string inDown)
		{
			DisposeImages(mLedImages[(int)inColor]);
			mLedImages[(int)inColor] = LoadImages(new string[] { inUp, inOver, inDown });
		}

		protected void ShowLed(ELedColors inColor)
		{
			if (inColor != mShownColor)
			{
				mShownColor = inColor;
				Invalidate();
			}
		}

		/// <summary>
		/// A lit LED swaps the up, over and down images for those of its colour.
		/// </summary>
		protected override Image GetStateImage(int inState)
		{
			Image[] ledImages = mLedImages[(int)mShownColor];
			if (ledImages != null && inState < ledImages.Length)
			{
				return ledImages[inState];
			}
			return base.GetStateImage(inState);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				TimerController.RemoveListener(this);
				for (int i = 0; i < mLedImages.Length; ++i)
				{
					DisposeImages(mLedImages[i]);
				}
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Protected Members

		/// <summary>
		/// Up, over and down images by ELedColors; LED_NONE uses the constructor's images.
		/// </summary>
		protected Image[][] mLedImages = new Image[3][];
		protected ELedColors mShownColor = ELedColors.LED_NONE;
		protected ELedColors mBlinkColor = ELedColors.LED_NONE;
		protected EBlinkModes mBlinkMode = EBlinkModes.MODE_CONSTANT;

		#endregion
	}
}
