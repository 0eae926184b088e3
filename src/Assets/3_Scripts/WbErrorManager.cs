/*
 * Arbitrates system events and errors for controller 0 on each Update call. It refreshes the
 * controller snapshot, checks now and then for a missing remote or nunchuk, then takes the first
 * processing stage in a fixed priority list whose shouldActivate returns true. When the active
 * stage changes, the old stage's deinit runs before the new stage's init, and the active stage's
 * update runs every call. Stages share state only through fields on the manager: pause, render and
 * GUI flags pushed to WbGameManager, the enable flags for home, reset and controller checks, and a
 * reference-counted game-audio mute. Callers raise errors through criticalErrorShutdown or
 * triggerNonCriticalError.
 */
using System.Collections;
using UnityEngine;
public class WbErrorManager
{
	public static bool enableNunchuckCheck;
	public static bool enableWiiRemoteCheck;
	public static bool enableHomeButton;
	private bool disabledHomeIconEnabled;
	private bool showDisabledHomeIcon;
	private float disabledHomeIconAge;
	public float activeDisabledHomeIconAlpha;
	private bool pauseGame = false;
	/// <summary>
	/// Snapshot of controller 0, refreshed at the start of each Update. The Home stage reads button
	/// presses from it and the check methods read its error and device type. It is frozen at its
	/// last value once a critical error is set.
	/// </summary>
	private WiiRemote ctrl;
	private float timeSinceControllerPlugIn;
	private bool inCriticalError;
	private string criticalErrorString;
	private bool inNonCriticalError;
	private WbErrorManager.WbNonCriticalError nonCriticalError;
	private bool inHome;
	private bool inReset;
	private bool inShutdown;
	private WbErrorManager.WbProcessingStage currentProcessingStage;
	/// <summary>
	/// Number of stopGameAudio calls not yet matched by startGameAudio. Game audio stays muted
	/// while this is above zero.
	/// </summary>
	private uint gameAudioRefCount;
	public bool enableControllerErrorChecks = true;
	public bool enableResetButton = true;
	private float disabledHomeIconFadeInTime = 0.25f;
	private float disabledHomeIconFadeOutTime = 0.25f;
	private float disabledHomeIconStaticTime = 2f;
	private bool enableRender = true;
	private bool enableWbGui = true;
	/// <summary>
	/// Text keys for WbTextProvider, indexed by the numeric value of WbControllerErrorType.
	/// ERR_NO_WIIMOTE reads entry 0 and ERR_NO_NUNCHUCK reads entry 1. ERR_NO_ERROR has no entry.
	/// </summary>
	public string[] errorMessages = new string[]
	{
		"CONT_10",
		"CONT_02"
	};
	/// <summary>
	/// List order is priority order, because getNextProcessingStage stops at the first match.
	/// Stages after a match are not polled that frame, so their shouldActivate side effects do not
	/// happen. These side effects are latching a Home or Reset press and advancing the controller
	/// debounce.
	/// </summary>
	private ArrayList stagesList = new ArrayList();
	/// <summary>
	/// Starts at 10 so the first controller check runs at once. The Controller stage's deinit
	/// zeroes it, which suspends checks for one second after a controller error clears.
	/// </summary>
	private float timeSinceLastControllerError = 10f;
	private float disableControllerAudioTime = 1.5f;
	/// <summary>
	/// A lower enum value means a higher-priority error. ERR_NO_ERROR is the largest value, so any
	/// real error replaces it in setControllerError.
	/// </summary>
	private WbErrorManager.WbControllerErrorType controllerError = WbErrorManager.WbControllerErrorType.ERR_NO_ERROR;
	public WbErrorManager()
	{
		this.stagesList.Add(new WbErrorManager.WbProcessingStageCritical(this));
		this.stagesList.Add(new WbErrorManager.WbProcessingStageNonCritical(this));
		this.stagesList.Add(new WbErrorManager.WbProcessingStageReset(this));
		this.stagesList.Add(new WbErrorManager.WbProcessingStageShutdown(this));
		this.stagesList.Add(new WbErrorManager.WbProcessingStageHome(this));
		this.stagesList.Add(new WbErrorManager.WbProcessingStageController(this));
	}
	public string getErrorStringById(WbErrorManager.WbControllerErrorType id)
	{
		return WbTextProvider.getText(this.errorMessages[(int)id]);
	}
	/// <summary>
	/// The order matters here. The error state must be updated before stage selection so the
	/// Controller stage sees this frame's result. The flags pushed by updateGameStates then reflect
	/// any init or deinit that ran this frame.
	/// </summary>
	public void Update()
	{
		if (!this.inCriticalError)
		{
			this.ctrl = WiiInput.GetControllerState(0u);
		}
		if (this.enableControllerErrorChecks)
		{
			this.updateControllerErrorState();
		}
		this.updateProcessing();
		this.updateGameStates();
		if (WbInputProvider.currentProvider != null)
		{
			WbInputProvider.currentProvider.killUnusedControllers();
		}
	}
	/// <summary>
	/// Returns null when no stage wants to run, which means normal gameplay with no stage active.
	/// </summary>
	private WbErrorManager.WbProcessingStage getNextProcessingStage()
	{
		foreach (WbErrorManager.WbProcessingStage wbProcessingStage in this.stagesList)
		{
			if (wbProcessingStage.shouldActivate())
			{
				return wbProcessingStage;
			}
		}
		return null;
	}
	/// <summary>
	/// deinit runs before init, so flags restored by the outgoing stage are then overridden by the
	/// incoming one. For example, Home cancelled clears pauseGame, then Controller init sets it
	/// again.
	/// </summary>
	private void switchProcessingStage(WbErrorManager.WbProcessingStage next)
	{
		if (this.currentProcessingStage != null)
		{
			this.currentProcessingStage.deinit();
		}
		this.currentProcessingStage = next;
		if (this.currentProcessingStage != null)
		{
			this.currentProcessingStage.init();
		}
	}
	/// <summary>
	/// A newly chosen stage gets its first update in the same call that initialises it.
	/// </summary>
	private void updateProcessing()
	{
		WbErrorManager.WbProcessingStage nextProcessingStage = this.getNextProcessingStage();
		if (this.currentProcessingStage != nextProcessingStage)
		{
			this.switchProcessingStage(nextProcessingStage);
		}
		if (this.currentProcessingStage != null)
		{
			this.currentProcessingStage.update();
		}
	}
	public void updateGameStates()
	{
		WbGameManager.getInstance().setGamePaused(this.pauseGame);
		WbGameManager.getInstance().setDrawScene(this.enableRender);
		WbGameManager.getInstance().setDrawGUI(this.enableWbGui);
	}
	private void resetControllerError()
	{
		this.controllerError = WbErrorManager.WbControllerErrorType.ERR_NO_ERROR;
	}
	private void setControllerError(WbErrorManager.WbControllerErrorType err)
	{
		if (err < this.controllerError)
		{
			this.controllerError = err;
		}
	}
	/// <summary>
	/// After the first second has passed, the timer is not reset here, so checks run every call
	/// until the Controller stage's deinit zeroes it. The remote check runs first, and its early
	/// return leaves the nunchuk unchecked for that pass.
	/// </summary>
	private void updateControllerErrorState()
	{
		this.timeSinceLastControllerError += Time.deltaTime;
		if (this.timeSinceLastControllerError < 1f)
		{
			return;
		}
		WbErrorManager.WbControllerErrorType previousError = this.controllerError;
		this.resetControllerError();
		if (WbErrorManager.enableWiiRemoteCheck)
		{
			if (!this.checkWiiRemote())
			{
				this.setControllerError(WbErrorManager.WbControllerErrorType.ERR_NO_WIIMOTE);
				return;
			}
			// On the pass where the remote comes back after ERR_NO_WIIMOTE, the result is no
			// error, even if the nunchuk is missing. The nunchuk is tested on the next pass.
			if (previousError == WbErrorManager.WbControllerErrorType.ERR_NO_WIIMOTE)
			{
				return;
			}
		}
		if (WbErrorManager.enableNunchuckCheck)
		{
			if (!this.checkNunchuck())
			{
				this.setControllerError(WbErrorManager.WbControllerErrorType.ERR_NO_NUNCHUCK);
				return;
			}
			if (previousError == WbErrorManager.WbControllerErrorType.ERR_NO_NUNCHUCK)
			{
				return;
			}
		}
	}
	public bool checkWiiRemote()
	{
		// Passes with no error, or with any error other than WII_ERR_NOT_FOUND as long as some
		// device type is still reported.
		return this.ctrl.error == WiiErrorStatus.WII_ERR_NONE || (this.ctrl.error != WiiErrorStatus.WII_ERR_NOT_FOUND && this.ctrl.deviceType != WiiDevType.WII_DEV_NO_DEVICE);
	}
	public bool checkNunchuck()
	{
		// Any other device type, including no device, counts as a missing nunchuk.
		return this.ctrl.deviceType == WiiDevType.WII_DEV_NUNCHUK;
	}
	public bool isCriticalErrorActive()
	{
		return this.inCriticalError;
	}
	/// <summary>
	/// Nothing in this class clears inCriticalError. The Critical stage is first in priority, so
	/// once this is called it stays active, and the controller snapshot stops refreshing.
	/// </summary>
	public void criticalErrorShutdown(string err)
	{
		this.criticalErrorString = err;
		this.inCriticalError = true;
	}
	public bool isInNonCriticalError()
	{
		return this.inNonCriticalError;
	}
	/// <summary>
	/// Runs stage selection at once, so the dialog stage initialises inside this call unless a
	/// critical error is already active. The caller must fill in the text and both buttons
	/// beforehand.
	/// </summary>
	public void triggerNonCriticalError(WbErrorManager.WbNonCriticalError err)
	{
		this.nonCriticalError = err;
		this.inNonCriticalError = true;
		this.updateProcessing();
	}
	/// <summary>
	/// Marking the error finished ends its waitForFinish coroutine. Clearing inNonCriticalError
	/// lets the next stage selection switch away, which runs the dialog stage's deinit.
	/// </summary>
	public void finishNonCriticalError(WiiButton btn)
	{
		this.nonCriticalError.result = btn;
		this.nonCriticalError.finished = true;
		this.nonCriticalError = null;
		this.inNonCriticalError = false;
	}
	public void enableDisabledHomeIcon()
	{
		this.disabledHomeIconEnabled = true;
	}
	public void disableDisabledHomeIcon()
	{
		this.disabledHomeIconEnabled = false;
	}
	public bool isEnabledDisabledHomeIcon()
	{
		return this.disabledHomeIconEnabled;
	}
	/// <summary>
	/// Ignored while the icon is already showing, so repeated presses do not restart the fade. Also
	/// ignored unless enableDisabledHomeIcon was called.
	/// </summary>
	public void triggerDisabledHomeIcon()
	{
		if (this.isActiveDisabledHomeIcon())
		{
			return;
		}
		if (!this.isEnabledDisabledHomeIcon())
		{
			return;
		}
		this.disabledHomeIconAge = 0f;
		this.showDisabledHomeIcon = true;
	}
	public void stopDisabledHomeIcon()
	{
		this.showDisabledHomeIcon = false;
	}
	public bool isActiveDisabledHomeIcon()
	{
		return this.showDisabledHomeIcon;
	}
	/// <summary>
	/// Must be called once per frame by the owner; Update does not call it. With the default
	/// timings of 0.25 s fade-in, 2 s hold and 0.25 s fade-out: age 0.125 gives alpha 0.5, age 1.0
	/// gives 1, and age 2.375 gives 1 - 0.125/0.25 = 0.5. The icon stops at age 2.5. Alpha is
	/// computed before age advances.
	/// </summary>
	public void updateDisabledHomeIcon()
	{
		if (!this.isActiveDisabledHomeIcon())
		{
			return;
		}
		float alpha;
		if (this.disabledHomeIconAge >= this.disabledHomeIconFadeInTime + this.disabledHomeIconStaticTime)
		{
			alpha = 1f - Mathf.Clamp((this.disabledHomeIconAge - this.disabledHomeIconFadeInTime - this.disabledHomeIconStaticTime) / this.disabledHomeIconFadeOutTime, 0f, 1f);
		}
		else if (this.disabledHomeIconAge >= this.disabledHomeIconFadeInTime)
		{
			alpha = 1f;
		}
		else
		{
			alpha = Mathf.Clamp(this.disabledHomeIconAge / this.disabledHomeIconFadeInTime, 0f, 1f);
		}
		this.activeDisabledHomeIconAlpha = alpha;
		this.disabledHomeIconAge += Time.deltaTime;
		if (this.disabledHomeIconAge >= this.disabledHomeIconFadeInTime + this.disabledHomeIconFadeOutTime + this.disabledHomeIconStaticTime)
		{
			this.stopDisabledHomeIcon();
		}
	}
	public void stopControllerFeedbacks()
	{
		WbInputProvider.currentProvider.controllerStopFeedback();
		WiiInput.StopRemoteAudio(0);
	}
	/// <summary>
	/// Only the first nested call mutes and blocks sounds. Every stage that calls this in init
	/// calls startGameAudio in deinit, except Reset, Shutdown and Critical, whose deinit is empty.
	/// </summary>
	public void stopGameAudio()
	{
		if (WbAudioProvider.getInstance() != null && this.gameAudioRefCount == 0u)
		{
			WbAudioProvider.getInstance().setGlobalVolume(0f, 0f);
			WbAudioProvider.getInstance().blockAllSounds();
		}
		this.gameAudioRefCount += 1u;
	}
	/// <summary>
	/// Sounds resume only when the count drops back to zero, so overlapping stages unmute only
	/// after the last one ends.
	/// </summary>
	public void startGameAudio()
	{
		this.gameAudioRefCount -= 1u;
		if (WbAudioProvider.getInstance() != null && this.gameAudioRefCount == 0u)
		{
			WbAudioProvider.getInstance().setGlobalVolume(1f, 1f);
			WbAudioProvider.getInstance().resumeAllSounds();
		}
	}
	/// <summary>
	/// shouldActivate is polled each frame while no earlier stage matches, and may latch state.
	/// init runs on becoming current, update runs every frame while current, and deinit runs on
	/// leaving.
	/// </summary>
	private abstract class WbProcessingStage
	{
		public WbErrorManager.processingStageType type;
		public WbErrorManager errMgr;
		public abstract bool shouldActivate();
		public abstract void init();
		public abstract void update();
		public abstract void deinit();
		public WbProcessingStage(WbErrorManager.processingStageType _type, WbErrorManager _errMgr)
		{
			this.type = _type;
			this.errMgr = _errMgr;
		}
	}
	private class WbProcessingStageReset : WbErrorManager.WbProcessingStage
	{
		public WbProcessingStageReset(WbErrorManager errMgr) : base(WbErrorManager.processingStageType.RESET, errMgr)
		{
		}
		/// <summary>
		/// Once a press latches inReset, nothing here clears it, so the stage stays current until
		/// the restart happens. Presses are ignored while enableResetButton is false.
		/// </summary>
		public override bool shouldActivate()
		{
			if (WiiOS.resetButtonState && this.errMgr.enableResetButton)
			{
				this.errMgr.inReset = true;
			}
			return this.errMgr.inReset;
		}
		public override void init()
		{
			this.errMgr.pauseGame = true;
			this.errMgr.enableRender = false;
			this.errMgr.enableWbGui = false;
			this.errMgr.enableControllerErrorChecks = false;
			WbErrorManager.enableHomeButton = false;
			this.errMgr.enableResetButton = false;
			this.errMgr.stopGameAudio();
			this.errMgr.stopControllerFeedbacks();
		}
		/// <summary>
		/// Waits while a NAND write is in progress with no data-access error dialog up, then
		/// restarts. The check is retried every frame.
		/// </summary>
		public override void update()
		{
			if (WbDataAccessManager.getInstance() != null && WbDataAccessManager.getInstance().isWritingtoNAND() && !WbDataAccessManager.getInstance().isInErrorDialog())
			{
				return;
			}
			WiiOS.Restart(0u);
		}
		public override void deinit()
		{
		}
	}
	private class WbProcessingStageShutdown : WbErrorManager.WbProcessingStage
	{
		public WbProcessingStageShutdown(WbErrorManager errMgr) : base(WbErrorManager.processingStageType.SHUTDOWN, errMgr)
		{
		}
		/// <summary>
		/// The power button is gated by enableResetButton as well, and inShutdown latches in the
		/// same way.
		/// </summary>
		public override bool shouldActivate()
		{
			if (WiiOS.powerButtonState && this.errMgr.enableResetButton)
			{
				this.errMgr.inShutdown = true;
			}
			return this.errMgr.inShutdown;
		}
		public override void init()
		{
			this.errMgr.pauseGame = true;
			this.errMgr.enableRender = false;
			this.errMgr.enableWbGui = false;
			this.errMgr.enableControllerErrorChecks = false;
			WbErrorManager.enableHomeButton = false;
			this.errMgr.enableResetButton = false;
			this.errMgr.stopGameAudio();
			this.errMgr.stopControllerFeedbacks();
		}
		public override void update()
		{
			if (WbDataAccessManager.getInstance() != null && WbDataAccessManager.getInstance().isWritingtoNAND() && !WbDataAccessManager.getInstance().isInErrorDialog())
			{
				return;
			}
			WiiOS.ShutdownSystem();
		}
		public override void deinit()
		{
		}
	}
	private class WbProcessingStageHome : WbErrorManager.WbProcessingStage
	{
		private WiiHomeMenu.Select res;
		public WbProcessingStageHome(WbErrorManager errMgr) : base(WbErrorManager.processingStageType.HOME, errMgr)
		{
		}
		/// <summary>
		/// A Home press latches inHome when the Home button is enabled. When it is disabled, the
		/// press only starts the disabled-home icon fade.
		/// </summary>
		public override bool shouldActivate()
		{
			if (this.errMgr.ctrl.GetButtonDown(WiiButton.WII_BUTTON_HOME) && WbErrorManager.enableHomeButton)
			{
				this.errMgr.inHome = true;
			}
			else if (this.errMgr.ctrl.GetButtonDown(WiiButton.WII_BUTTON_HOME) && !WbErrorManager.enableHomeButton)
			{
				this.errMgr.triggerDisabledHomeIcon();
			}
			return this.errMgr.inHome;
		}
		public override void init()
		{
			this.errMgr.pauseGame = true;
			this.errMgr.enableControllerErrorChecks = false;
			WbErrorManager.enableHomeButton = false;
			this.errMgr.enableResetButton = false;
			this.errMgr.stopGameAudio();
			this.errMgr.stopControllerFeedbacks();
		}
		/// <summary>
		/// WiiHomeMenu.Show returns a selection that is stored for deinit. Clearing inHome makes
		/// the next stage selection deactivate this stage, so deinit acts on the selection.
		/// </summary>
		public override void update()
		{
			if (WbDataAccessManager.getInstance() != null && WbDataAccessManager.getInstance().isWritingtoNAND() && !WbDataAccessManager.getInstance().isInErrorDialog())
			{
				return;
			}
			this.errMgr.enableRender = false;
			this.errMgr.enableWbGui = false;
			this.res = WiiHomeMenu.Show();
			this.errMgr.inHome = false;
		}
		/// <summary>
		/// Only CANCEL restores gameplay flags and audio. The exit and restart selections hand
		/// control to the OS.
		/// </summary>
		public override void deinit()
		{
			if (this.res == WiiHomeMenu.Select.CANCEL)
			{
				this.errMgr.pauseGame = false;
				this.errMgr.enableRender = true;
				this.errMgr.enableWbGui = true;
				this.errMgr.enableControllerErrorChecks = true;
				WbErrorManager.enableHomeButton = true;
				this.errMgr.enableResetButton = true;
				this.errMgr.startGameAudio();
				return;
			}
			if (this.res == WiiHomeMenu.Select.EXIT_TO_MENU)
			{
				WiiOS.ReturnToMenu();
				return;
			}
			if (this.res == WiiHomeMenu.Select.RESTART_WII_SHOP)
			{
				WiiOS.Restart(0u);
			}
		}
	}
	private class WbProcessingStageController : WbErrorManager.WbProcessingStage
	{
		private float lazyTime;
		private bool previousWasError;
		public WbProcessingStageController(WbErrorManager errMgr) : base(WbErrorManager.processingStageType.CONTROLLER, errMgr)
		{
		}
		/// <summary>
		/// Debounces controller errors: the stage activates only after an error has been seen on
		/// consecutive polls whose deltaTimes add up to 0.25 s. At 60 fps that is about 15 frames
		/// after the first error frame. It stays active while the error persists, and any clean
		/// poll resets the count.
		/// </summary>
		public override bool shouldActivate()
		{
			bool result = false;
			bool hasError = this.errMgr.controllerError != WbErrorManager.WbControllerErrorType.ERR_NO_ERROR;
			if (this.previousWasError && hasError)
			{
				this.lazyTime += Time.deltaTime;
				if (this.lazyTime >= 0.25f)
				{
					result = true;
				}
			}
			else
			{
				this.lazyTime = 0f;
			}
			this.previousWasError = hasError;
			return result;
		}
		/// <summary>
		/// Controller checks and the reset button stay enabled, so a reconnect can end this stage
		/// and the player can still reset.
		/// </summary>
		public override void init()
		{
			this.errMgr.pauseGame = true;
			this.errMgr.enableRender = false;
			this.errMgr.enableWbGui = false;
			this.errMgr.enableControllerErrorChecks = true;
			WbErrorManager.enableHomeButton = false;
			this.errMgr.enableResetButton = true;
			this.errMgr.stopGameAudio();
			this.errMgr.stopControllerFeedbacks();
			this.errMgr.timeSinceControllerPlugIn = 0f;
		}
		public override void update()
		{
			WbGameManager.getInstance().showNonCriticalErrorMessage(this.errMgr.getErrorStringById(this.errMgr.controllerError));
		}
		/// <summary>
		/// Zeroing timeSinceLastControllerError gives a one-second pause before the next controller
		/// check. Clearing the debounce makes a new error wait the full 0.25 s again.
		/// </summary>
		public override void deinit()
		{
			WbGameManager.getInstance().hideNonCriticalErrorMessage();
			this.errMgr.pauseGame = false;
			this.errMgr.enableRender = true;
			this.errMgr.enableWbGui = true;
			this.errMgr.enableControllerErrorChecks = true;
			WbErrorManager.enableHomeButton = true;
			this.errMgr.enableResetButton = true;
			this.errMgr.startGameAudio();
			this.errMgr.timeSinceControllerPlugIn = 0f;
			this.errMgr.timeSinceLastControllerError = 0f;
			this.lazyTime = 0f;
			this.previousWasError = false;
		}
	}
	private class WbProcessingStageCritical : WbErrorManager.WbProcessingStage
	{
		public WbProcessingStageCritical(WbErrorManager errMgr) : base(WbErrorManager.processingStageType.CRITICAL, errMgr)
		{
		}
		public override bool shouldActivate()
		{
			return this.errMgr.inCriticalError;
		}
		public override void init()
		{
			this.errMgr.pauseGame = true;
			this.errMgr.enableRender = false;
			this.errMgr.enableWbGui = false;
			this.errMgr.enableControllerErrorChecks = false;
			WbErrorManager.enableHomeButton = false;
			this.errMgr.enableResetButton = false;
			this.errMgr.stopGameAudio();
			this.errMgr.stopControllerFeedbacks();
		}
		/// <summary>
		/// The critical message is re-sent every frame through the non-critical message display.
		/// </summary>
		public override void update()
		{
			WbGameManager.getInstance().showNonCriticalErrorMessage(this.errMgr.criticalErrorString);
		}
		public override void deinit()
		{
		}
	}
	private class WbProcessingStageNonCritical : WbErrorManager.WbProcessingStage
	{
		public WbProcessingStageNonCritical(WbErrorManager errMgr) : base(WbErrorManager.processingStageType.NON_CRITICAL, errMgr)
		{
		}
		public override bool shouldActivate()
		{
			return this.errMgr.inNonCriticalError;
		}
		public override void init()
		{
			this.errMgr.pauseGame = true;
			this.errMgr.enableRender = false;
			this.errMgr.enableWbGui = false;
			this.errMgr.enableControllerErrorChecks = true;
			WbErrorManager.enableHomeButton = false;
			this.errMgr.stopGameAudio();
			this.errMgr.stopControllerFeedbacks();
			WbGameManager.getInstance().showNonCriticalErrorMessage(this.errMgr.nonCriticalError.errorMessageText);
		}
		/// <summary>
		/// Reads fresh controller state instead of the snapshot and reacts on button release. If
		/// both buttons are released in the same frame, the left button wins.
		/// </summary>
		public override void update()
		{
			WiiRemote controllerState = WiiInput.GetControllerState(0u);
			if (controllerState.GetButtonUp(this.errMgr.nonCriticalError.leftButton))
			{
				this.errMgr.finishNonCriticalError(this.errMgr.nonCriticalError.leftButton);
				return;
			}
			if (controllerState.GetButtonUp(this.errMgr.nonCriticalError.rightButton))
			{
				this.errMgr.finishNonCriticalError(this.errMgr.nonCriticalError.rightButton);
			}
		}
		public override void deinit()
		{
			WbGameManager.getInstance().hideNonCriticalErrorMessage();
			this.errMgr.pauseGame = false;
			this.errMgr.enableRender = true;
			this.errMgr.enableWbGui = true;
			this.errMgr.enableControllerErrorChecks = true;
			WbErrorManager.enableHomeButton = true;
			this.errMgr.startGameAudio();
		}
	}
	/// <summary>
	/// The order is significant: setControllerError keeps the lowest value, and errorMessages is
	/// indexed by these values.
	/// </summary>
	public enum WbControllerErrorType
	{
		ERR_NO_WIIMOTE,
		ERR_NO_NUNCHUCK,
		ERR_NO_ERROR
	}
	private enum processingStageType
	{
		CRITICAL = 1,
		RESET,
		HOME,
		CONTROLLER,
		NON_CRITICAL,
		SHUTDOWN
	}
	/// <summary>
	/// Handle shared between the caller and the dialog stage. The caller sets the text and the two
	/// buttons, then waits on waitForFinish. result holds whichever button ended the dialog.
	/// </summary>
	public class WbNonCriticalError
	{
		public string errorMessageText;
		public bool finished;
		public WiiButton result;
		public WiiButton leftButton;
		public WiiButton rightButton;
		public WbNonCriticalError()
		{
			this.finished = false;
		}
		/// <summary>
		/// Yields once per frame until finished is set, so a coroutine can yield on it and then
		/// read result.
		/// </summary>
		public IEnumerator waitForFinish()
		{
			while (!this.finished)
			{
				yield return true;
			}
			yield break;
		}
	}
}
