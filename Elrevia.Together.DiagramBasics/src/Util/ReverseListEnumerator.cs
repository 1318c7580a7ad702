/*
 * Walks a copy of a collection from its last element to its first: the constructor copies it into
 * an ArrayList, Reset puts the index one past the end, and each MoveNext steps back one before
 * Current reads.
 */
using System;
using System.Collections;

namespace Elrevia.Together.DiagramBasics.Util
{

  /// <summary>
  /// Reverse enumerator for list.
  /// </summary>
  public class ReverseListEnumerator: IEnumerator
  {
    private IList _list;
    private int _index;

    public ReverseListEnumerator(ICollection l)
    {
      this._list = new ArrayList(l);
      Reset();
    }


    public bool MoveNext()
    {
      if (_index > 0)
      {
        _index--;
        return true;
      }
      return false;
    }

    public void Reset()
    {
      _index = _list.Count;
    }

    public Object Current
    {
      get
      {
        // Index equals Count only until the first successful MoveNext.
        if (_index == _list.Count)
        {
          throw new System.InvalidOperationException("Enumerator is not open yet");
        }
        return _list[_index];
      }
    }



  }
}
