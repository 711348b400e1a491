namespace ColorPickerUi
{
	// Strategy-server reply subscribers (AddSubscription).
	internal delegate void BatchReplyHandler(OrderRecord header, CompositeRecord[] records);
}
