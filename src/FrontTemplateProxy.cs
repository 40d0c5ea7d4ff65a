/*
 * Base for the template proxies: a named list that AddElement appends to without checking
 * duplicates, and that subclasses search in order.
 */
using System.Collections.Generic;

public class FrontTemplateProxy<T>
{
	public string mName;
	public List<T> mData;

	public FrontTemplateState mResState;
	public FrontTemplateProxy (string _name)
	{
		mName = _name;
		mData = new List<T> ();
	}

	public void AddElement(T temp)
	{
		mData.Add (temp);
	}

}
