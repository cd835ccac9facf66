/*
 * Field attribute that tags a field with a language value, read back through Lang.
 */
using System;
using Cyritor.Shared.Email;

namespace Cyritor.Shared.ProjectNaming
{
  [AttributeUsage(AttributeTargets.Field)]
  public class NameOf : Attribute {
    public NameOf(LangType lang) {
      Lang = lang;
    }

    public LangType Lang { get; }
  }
}
