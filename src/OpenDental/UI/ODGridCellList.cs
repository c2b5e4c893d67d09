/*
 * Cell list that also accepts plain strings as cells.
 */
using System.Collections.Generic;

namespace OpenDental.UI {
    public class ODGridCellList : List<ODGridCell> {

        public void Add(string value) {
            // The argument is an ODGridCell, so this binds to the inherited List.Add rather than
            // calling itself.
            this.Add(new ODGridCell(value));
        }
    }
}
