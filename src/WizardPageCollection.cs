/*
 * An IList of WizardPage objects backed by a lazily created ArrayList and owned by one
 * WizardControl. Add appends a page, puts it into the owner's Controls and raises PageAdded with
 * its index. RemoveAt, Clear, and Remove when the value is found raise PageRemoved. The owner uses
 * both events to adjust its current index and back links. Insert and the indexer setter change
 * only the list, and AddRange also skips the owner's Controls.
 */
using System;
using System.Windows.Forms;
using System.Collections;

namespace Microsoft.Ixronor.Tools
{
	public class WizardPageCollection : IList
	{
		#region Private Member Vars
		internal delegate void WizardPageEventHandler(Object sender, WizardPageEventArgs wpe);

		private WizardControl parent;

		internal event WizardPageEventHandler PageAdded;
		internal event WizardPageEventHandler PageRemoved;
		#endregion

		// CTor
		public WizardPageCollection(WizardControl owner){parent = owner;}

		/// <summary>
		/// The backing list is created on first access, so the field can be null until then.
		/// </summary>
		public ArrayList PagesArray 
		{
			get
			{
				if(this.wizardPagesArray == null)
					this.wizardPagesArray = new ArrayList();
				return this.wizardPagesArray;
			}
		}

		public void OnAdded(int actionPage)
		{
			if(this.PageAdded != null)
				this.PageAdded(this, new WizardPageEventArgs(actionPage));
		}

		public void OnRemoved(int actionPage)
		{
			if(PageRemoved != null)
				PageRemoved(this,new WizardPageEventArgs(actionPage));
		}
		
		//
		// IList Interface
		#region IList such as: this[], Add(), RemoveAt()

		public bool IsReadOnly {get{return PagesArray.IsReadOnly;}}

		/// <summary>
		/// Reports index 0 however many items are appended, so only the first page is relinked, and
		/// the items are not added to the owner's Controls.
		/// </summary>
		public void AddRange(object[] items)
		{
			this.PagesArray.AddRange(items);
			OnAdded(0);
		}

		public WizardPage this[int index]
		{
			get
			{
				if (index < 0 || index >= PagesArray.Count)
					throw new ArgumentOutOfRangeException("index");

				return (WizardPage)PagesArray[index];
			}
			set
			{
				if (value == null)
					throw new NullReferenceException("value");

				if (index < 0 || index >= PagesArray.Count)
					throw new ArgumentOutOfRangeException("index");

				PagesArray[index] = value;
			}
		}
		object IList.this[int index]
		{
			get {return this[index];}
			// Values that are not WizardPage fail the cast.
			set {this[index] = (WizardPage)value;}
		}
		
		public void RemoveAt(int index)
		{
			PagesArray.RemoveAt(index);
			OnRemoved(index);
		}

		public void Insert(int index, object value)
		{
			this.PagesArray.Insert(index, value);
		}
		
		/// <summary>
		/// An absent value leaves the list unchanged and raises no event.
		/// </summary>
		public void Remove(object value)
		{
			int index = PagesArray.IndexOf(value);
			if (index >=0 )
			{
				PagesArray.RemoveAt(index);
				OnRemoved(index);
			} 
			else
			{
				PagesArray.Remove(value);
			}
		}
		
		public bool Contains(object value)
		{
			return PagesArray.Contains(value);
		}
		
		public void Clear()
		{
			PagesArray.Clear();
			// Reports index 0, so the owner's handler lowers a current index above 0 by one.
			OnRemoved(0);
		}
		
		public int IndexOf(object value)
		{
			return PagesArray.IndexOf(value);
		}
		
		public int Add(object value)
		{
			int index = PagesArray.Add((WizardPage)value);	
			// Removing this page from the owner's Controls later triggers the owner's
			// ControlRemoved handler, which removes it from this list as well.
			parent.Controls.Add((WizardPage)value);
			OnAdded(index);
			return index;
		}

		#endregion

		public bool IsFixedSize {get{return PagesArray.IsFixedSize;}}
		public bool IsSynchronized {get{return PagesArray.IsSynchronized;}}
		
		public int Count{get{return PagesArray.Count;}}
		public void CopyTo(Array array, int index){PagesArray.CopyTo(array,index);}

		public object SyncRoot {get{return PagesArray.SyncRoot;}}

		public IEnumerator GetEnumerator() {return PagesArray.GetEnumerator();} 

		internal ArrayList wizardPagesArray;
	}
}
