// Stands in for NGUI's BetterList<T>: a growable array whose buffer and size callers read directly.
public class BetterList<T> {
	public T[] buffer;
	public int size = 0;

	public void Add(T item) {
		if (buffer == null || size == buffer.Length) {
			T[] newList = new T[(buffer == null) ? 32 : buffer.Length << 1];
			if (size > 0) System.Array.Copy(buffer, newList, size);
			buffer = newList;
		}
		buffer[size++] = item;
	}

	public bool Remove(T item) {
		var comparer = System.Collections.Generic.EqualityComparer<T>.Default;
		for (int i = 0; i < size; ++i) {
			if (comparer.Equals(buffer[i], item)) {
				--size;
				System.Array.Copy(buffer, i + 1, buffer, i, size - i);
				buffer[size] = default(T);
				return true;
			}
		}
		return false;
	}
}
