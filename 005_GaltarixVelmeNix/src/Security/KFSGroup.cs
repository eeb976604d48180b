/*
 * Security object for a group; its name serves as both user ID and display name.
 */
using System;
using Galtarix.IKFSLib.Security;

namespace Galtarix.VelmeNix.Security
{
  public class KFSGroup : KFSSecurityObject
  {
    public KFSGroup(String objectID, String name, String description)
      : base(objectID, name, name, description)
    {
    }
  }
}
