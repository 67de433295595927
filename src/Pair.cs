/// <summary>
/// Holds two readonly values and bases equality and hashing on both through each type's default
/// equality comparer, so pairs with equal components compare equal and hash alike.
/// </summary>
internal sealed class Pair<T0, T1>
{
  [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
  private readonly T0 first;
  [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
  private readonly T1 second;

  [System.Diagnostics.DebuggerHidden]
  public Pair(T0 first, T1 second)
  {
    this.first = first;
    this.second = second;
  }

  public T0 GetFirst()
  {
    return this.first;
  }

  public T1 GetSecond()
  {
    return this.second;
  }

  [System.Diagnostics.DebuggerHidden]
  public override string ToString()
  {
    System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
    // Append(object) writes nothing for a null component, leaving only the surrounding strings.
    stringBuilder.Append(StringResources.GetString(-1142249357));
    stringBuilder.Append(this.first);
    stringBuilder.Append(StringResources.GetString(-1142249396));
    stringBuilder.Append(this.second);
    stringBuilder.Append(StringResources.GetString(-1142249379));
    return stringBuilder.ToString();
  }

  [System.Diagnostics.DebuggerHidden]
  public override bool Equals(object obj)
  {
    // The as-cast gives null for null or for any other type, including a Pair with different type
    // arguments, so those compare unequal.
    Pair<T0, T1> pair = obj as Pair<T0, T1>;
    return pair != null && System.Collections.Generic.EqualityComparer<T0>.Default.Equals(this.first, pair.first) && System.Collections.Generic.EqualityComparer<T1>.Default.Equals(this.second, pair.second);
  }

  [System.Diagnostics.DebuggerHidden]
  public override int GetHashCode()
  {
    int num = -1802013457;
    // Each step multiplies the running value and adds the next component's hash, so swapping the
    // two values usually changes the result.
    int hashCode1 = -1521134295 * num + System.Collections.Generic.EqualityComparer<T0>.Default.GetHashCode(this.first);
    return -1521134295 * hashCode1 + System.Collections.Generic.EqualityComparer<T1>.Default.GetHashCode(this.second);
  }
}
