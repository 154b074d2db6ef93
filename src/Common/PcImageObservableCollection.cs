using System.Collections.ObjectModel;

namespace PelteVel.PCImage.Common
{
	/// <summary>The base of the application's observable collections.</summary>
	public class PcImageObservableCollection<T> : ObservableCollection<T>
	{
	}
}
