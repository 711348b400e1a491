namespace ColorPickerUi
{
	internal enum RunState
	{
		STOPPED = 0,
		RUNNING = 1,
	}
}
