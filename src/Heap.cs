/*
 * Binary heap of Cell values kept in a dictionary keyed by 1-based position, so the children of
 * position i sit at 2i and 2i+1. An item climbs above its parent while compare(item, parent) is
 * positive, so peek and pop give the item the comparer ranks highest.
 */
using System.Collections.Generic;
using Assets.scripts.dalvanex;

public class Heap
{
	private HeapCompareFun _compare;

	private Dictionary<int, Cell> _heap;

	private int _count;

	private int _size;

	public Heap(int size, HeapCompareFun compare)
	{
		_heap = new Dictionary<int, Cell>();
		_size = size + 1;
		_count = 0;
		_compare = compare;
	}

	public Cell peek()
	{
		return _heap[1];
	}

	public bool put(Cell obj)
	{
		// _size is size + 1, so at most size items fit, and put returns false when full.
		if (_count + 1 < _size)
		{
			_heap[++_count] = obj;
			int i = _count;
			int j = i >> 1;
			Cell temp = _heap[i];

			while (j > 0)
			{
				Cell parentHeapItem = _heap[j];

				if (_compare(temp, parentHeapItem) <= 0)
				{
					break;
				}
				else
				{
					_heap[i] = parentHeapItem;
					i = j;
				}
				j >>= 1;
			}

			_heap[i] = temp;
			return true;
		}

		return false;
	}

	public Cell pop()
	{
		if (_count >= 1)
		{
			Cell result = _heap[1];
			_heap[1] = _heap[_count];
			_heap.Remove(_count);

			int index = 1;
			int childIndex = index << 1;
			Cell temp = null;

			if (_heap.ContainsKey(index))
			{
				temp = _heap[index];
			}

			// _count still includes the moved last item here, so positions 1 to _count - 1 are
			// live.
			while (childIndex < _count)
			{
				if (childIndex < (_count - 1))
				{
					if (_compare(_heap[childIndex], _heap[childIndex + 1]) < 0)
					{
						childIndex += 1;
					}
				}

				Cell childItem = _heap[childIndex];
				if (_compare(temp, childItem) < 0)
				{
					_heap[index] = childItem;
					index = childIndex;
					childIndex <<= 1;
				}
				else
				{
					break;
				}
			}

			_heap[index] = temp;
			_count -= 1;

			return result;
		}

		return null;
	}

	public void clear()
	{
		_heap.Clear();
		_count = 0;
	}

	public int size
	{
		get { return _count; }
	}
}
