/*
 * Base for the hot folder directory types, giving value equality through an exact, case-sensitive
 * comparison of the Location string.
 */
using System;
using System.Collections.Generic;

namespace Torlafen.Print.Connections.HotFolder  {
  public class SpecialDirectory : IEquatable<SpecialDirectory> {
    public string Location { get; }
    public SpecialDirectory(string location) {
      Location = location;
    }
    public override bool Equals(object obj) => Equals(obj as SpecialDirectory);
    public bool Equals(SpecialDirectory other) => other != null && Location == other.Location;
    /// <summary>
    /// The hash depends only on Location, which matches Equals; a null Location hashes to the
    /// constant alone.
    /// </summary>
    public override int GetHashCode() => 1369928374 + EqualityComparer<string>.Default.GetHashCode(Location);
  }
}
