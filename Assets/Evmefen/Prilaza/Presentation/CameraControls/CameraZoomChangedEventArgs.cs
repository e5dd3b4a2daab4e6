/*
 * Event data holding a zoom value fixed at construction and exposed only through a read-only
 * property.
 */
using System;

namespace Evmefen.Prilaza.Presentation.CameraControls {
    
    public class CameraZoomChangedEventArgs : EventArgs {
        private readonly Single currentZoomstufe;

        public CameraZoomChangedEventArgs(Single currentZoomstufe) {
            this.currentZoomstufe = currentZoomstufe;
        }
        
        public Single CurrentZoomstufe {
            get { return currentZoomstufe; }
        }
    }
}
