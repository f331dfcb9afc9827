/*
 * Records business objects marked for exclusion in a list and answers whether a given object was
 * marked. Both calls scan the whole list linearly.
 */
using System.Collections.Generic;
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
  public class ValidationContext : IValidationContext
  {
    public void MarkForExclusion(IBusinessObject obj)
    {
      // Skipping objects already listed keeps each one in the list only once.
      if (!m_exclusionList.Contains(obj))
      {
        m_exclusionList.Add(obj);
      }
    }

    public bool IsMarkedForExclusion(IBusinessObject obj)
    {
      return m_exclusionList.Contains(obj);
    }

    private readonly List<IBusinessObject> m_exclusionList = new List<IBusinessObject>();
  }
}
