using System.Collections.Generic;
using Torlafen.Common.Model.Utilities;

namespace Torlafen.Common.Collections {
    /// <summary>
    /// Used like a stack (push or pop) but saves A COPY of the given object, not the original object.
    /// </summary>
    internal class UndoList<TObject> {
        IList<TObject> Objects = new List<TObject>();
        int maxDepth = 30;
        public TObject Pop() {
            Objects.RemoveAt(Objects.Count - 1);
            return Cloning.DeepClone(Objects[Objects.Count - 1]);
        }

        public TObject Push(TObject toAdd) {
            if (Objects.Count > maxDepth) {
                Objects.RemoveAt(0);
            }
            var c = Cloning.DeepClone(toAdd);
            Objects.Add(c);
            return c;
        }

        public TObject Rebase(TObject First) {
            Objects.Clear();
            return Push(First);
        }


        public int Count => Objects.Count;
        public bool CanUndo => Objects.Count > 1;
    }
}
