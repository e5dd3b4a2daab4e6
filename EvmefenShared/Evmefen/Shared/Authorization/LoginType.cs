/*
 * Bit flags for login methods; values combine, e.g. Social|Guest is 5.
 */
using System;

namespace Evmefen.Shared.Authorization {

    [Flags]
    public enum LoginType {
        None = 0,
        Social = 1,
        Facebook = 2,
        Guest = 4
    }

}
