/*
 * Adds an empty overridable hook for writing the object to a CsvMultiSerializer.
 */
using System.ComponentModel;
using System.Text;

namespace evlalin
{
	public abstract partial class AccessObject<T> : AccessObject where T : class, INotifyPropertyChanged, new()
	{
		protected virtual void SerializeImpl(CsvMultiSerializer serializer)
		{
		}
	}
}
