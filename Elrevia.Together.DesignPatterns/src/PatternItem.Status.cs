partial class PatternItem
{
  public void SetFlag (int nFlag)
  {
    // ORs the bits in, so flags set here are never cleared.
    m_v_nStatus |= nFlag;
  }

  public bool HasStatus (int nFlag)
  {
    // True when any bit of nFlag is set, not all.
    return (m_v_nStatus & nFlag) != 0;
  }
}
