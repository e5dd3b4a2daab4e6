/*
 * Two-value device classification, where Phone is 0 and Pad is 1 by default numbering.
 */
namespace Evmefen.Framework.Core.Device
{
	public enum DeviceSize
	{
		Phone,
		Pad
	}
}
