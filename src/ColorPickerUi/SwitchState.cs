namespace ColorPickerUi
{
	internal enum SwitchState
	{
		Off,
		On
	}
}
