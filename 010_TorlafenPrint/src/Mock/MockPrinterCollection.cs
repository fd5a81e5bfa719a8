/*
 * Keeps an in-memory list of printers behind the IList interface, passing each list operation
 * straight to a private List, so order, duplicates and index errors behave as List does.
 * RefreshList and UpdateStatus do nothing, so the contents change only through the list methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace Torlafen.Print.Mock
{
	/// <summary>
	/// A simple list of printers that stands in for a real printer collection.
	/// </summary>
	public class MockPrinterCollection : IList<ITorlafenPrinter>
	{
		/// <summary>
		/// Created once and never replaced, so every member works on the same list.
		/// </summary>
		private IList<ITorlafenPrinter> Printers { get; } = new List<ITorlafenPrinter>();

		public int Count => Printers.Count;
		/// <summary>
		/// Reports false, because the backing store is a plain List.
		/// </summary>
		public bool IsReadOnly => Printers.IsReadOnly;
		/// <summary>
		/// An index outside 0 to Count-1 throws ArgumentOutOfRangeException from the underlying
		/// List.
		/// </summary>
		public ITorlafenPrinter this[ int index ] { get => Printers[ index ]; set => Printers[ index ] = value; }

		public void Add( ITorlafenPrinter item )
		{
			Printers.Add( item );
		}

		public void Clear()
		{
			Printers.Clear();
		}

		public bool Contains( ITorlafenPrinter item )
		{
			return Printers.Contains( item );
		}

		public void CopyTo( ITorlafenPrinter[] array, int arrayIndex )
		{
			Printers.CopyTo( array, arrayIndex );
		}

		public IEnumerator<ITorlafenPrinter> GetEnumerator()
		{
			return Printers.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return Printers.GetEnumerator();
		}

		public int IndexOf( ITorlafenPrinter item )
		{
			return Printers.IndexOf( item );
		}

		public void Insert( int index, ITorlafenPrinter item )
		{
			Printers.Insert( index, item );
		}

		public void RefreshList()
		{
			return;
		}

		public bool Remove( ITorlafenPrinter item )
		{
			return Printers.Remove( item );
		}

		public void RemoveAt( int index )
		{
			Printers.RemoveAt( index );
		}

		public void UpdateStatus()
		{
		}
	}
}
