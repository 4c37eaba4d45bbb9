/*
 * One call that returns the about page's program and device data.
 */
using AssetDeskMobilePlus.Facades;

namespace AssetDeskMobilePlus.Interfaces
{
	public interface IDeviceInfo
	{
		AboutFacade GetDeviceInfo();
	}
}
