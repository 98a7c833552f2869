using UnityEngine;

/// <summary>
/// An attribute that may be added above a string or integer field to provide a method call button in the inspector.
/// </summary>
public class FunctionButtonAttribute : PropertyAttribute
{
	private readonly string _methodName;
	private string          _buttonName;
	private bool            _afterField;
	private bool            _hideField;
	/// <summary>
	/// Defaults to the static 22 set on defaultButtonWidth.
	/// </summary>
	private float         _buttonWidth = defaultButtonWidth;
	
	public string MethodName
	{
		get {return _methodName;}
	}
	public string ButtonName
	{
		set {_buttonName = value;}
		// Falls back to the method name when no button label is set.
		get
		{
			if (string.IsNullOrEmpty(_buttonName))
				return MethodName;
			return _buttonName;
		}
	}
	public bool AfterField
	{
		set {_afterField = value;}
		get {return _afterField;}
	}
	public bool HideField
	{
		set {_hideField = value;}
		get {return _hideField;}
	}
	public float ButtonWidth
	{
		set {_buttonWidth = value;}
		get {return _buttonWidth;}
	}
	

	/// <summary>
	/// Static field initializers run before any instance exists, so the default is ready for every
	/// instance.
	/// </summary>
	private static float defaultButtonWidth = 22.0f;

	/// <summary>
	/// Displays a method-specific button in the inspector.
	/// </summary>
	/// <param name='methodName'>
	/// Method name of the method that will be called when the button is pressed.
	/// </param>
	public FunctionButtonAttribute(string methodName)
	{
		_methodName = methodName;
	}
}
