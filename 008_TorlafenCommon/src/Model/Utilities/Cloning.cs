using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Torlafen.Common.Model.Utilities
{
    /// <summary>
    /// This farms the heavy lifting out to the C# serialization, so you need to ensure that any classes you need to clone in this way have their [Serializable] tag set for all classes in the chain of component clasess
    /// </summary>
    public static class Cloning
    {
        public static T DeepClone<T>(this T a)
        {
            using (var ms = new MemoryStream())
            {
                var formatter = new BinaryFormatter();
                formatter.Serialize(ms, a);
                ms.Position = 0;
                return (T)formatter.Deserialize(ms);
            }
        }
    }


}
