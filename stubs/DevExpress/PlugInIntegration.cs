// Stand-in for DevExpress (DevExpress.Utils.Extensions and the combo-box item list): the members 003's
// account selector, item tab and invoice screen call beyond the other stand-in parts - ForEach over a
// sequence, AddRange into a collection, and the combo-box item list's Add giving the item's index.
using System;
using System.Collections.Generic;

namespace DevExpress.Utils.Extensions
{
	public static class EnumerableExtensions
	{
		public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
		{
			foreach (T item in source)
			{
				action(item);
			}
		}
	}

	public static class CollectionExtensions
	{
		public static void AddRange<T>(this ICollection<T> target, IEnumerable<T> items)
		{
			foreach (T item in items)
			{
				target.Add(item);
			}
		}
	}
}

namespace DevExpress.XtraEditors.Controls
{
	public partial class ComboBoxItemCollection
	{
		/// <summary>Adds the item at the end and gives its index.</summary>
		public new int Add(object item)
		{
			base.Add(item);
			return Count - 1;
		}
	}
}
