using System;

/// <summary>
/// The participant's hand actions as the tasks see them, set by the device controllers
/// </summary>
public static class Interface
{
	// Wall-clock time at which the participant started the task
	public static string sTime = string.Empty;

	private static bool _bInterfaceInit;
	private static bool _bSelectingRight;
	private static bool _bSelectingLeft;
	private static bool _bValidateRight;
	private static bool _bValidateLeft;

	/// <summary>
	/// Resets the hand actions for a new run
	/// </summary>
	public static void InitInterface()
	{
		_bInterfaceInit = false;
		_bSelectingRight = _bSelectingLeft = false;
		_bValidateRight = _bValidateLeft = false;
		sTime = string.Empty;
	}

	public static bool getInterfaceInit() { return _bInterfaceInit; }
	public static bool getSelectingRight() { return _bSelectingRight; }
	public static bool getSelectingLeft() { return _bSelectingLeft; }
	public static bool getValidateRight() { return _bValidateRight; }
	public static bool getValidateLeft() { return _bValidateLeft; }

	/// <summary>
	/// The hand holds its object
	/// </summary>
	public static void setSelectingRight(bool bSelecting) { _bSelectingRight = bSelecting; }
	public static void setSelectingLeft(bool bSelecting) { _bSelectingLeft = bSelecting; }

	/// <summary>
	/// The hand does the confirming action; done with each hand in use, it starts the task
	/// </summary>
	public static void setValidateRight(bool bValidate) { _bValidateRight = bValidate; CheckInit(); }
	public static void setValidateLeft(bool bValidate) { _bValidateLeft = bValidate; CheckInit(); }

	private static void CheckInit()
	{
		if (!_bInterfaceInit && (_bValidateRight || !VariablesManipulation.bRightHand) && (_bValidateLeft || !VariablesManipulation.bLeftHand))
		{
			_bInterfaceInit = true;
			sTime = DateTime.Now.ToString("HH:mm:ss.fff");
		}
	}
}
