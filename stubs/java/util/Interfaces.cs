// Replaces the java.util collection interfaces (Enumeration, Iterator, Collection, List, Set, SortedMap, EventListener) of the Java class library as IKVM exposes it.
namespace java.util
{
	public interface Enumeration
	{
		bool hasMoreElements();

		object nextElement();
	}

	public interface Iterator
	{
		bool hasNext();

		object next();
	}

	public interface Collection
	{
		int size();

		Iterator iterator();
	}

	public interface List : Collection
	{
		object get(int index);

		object set(int index, object element);
	}

	public interface Set : Collection
	{
	}

	public interface SortedMap
	{
		Set keySet();
	}

	public interface EventListener
	{
	}
}
