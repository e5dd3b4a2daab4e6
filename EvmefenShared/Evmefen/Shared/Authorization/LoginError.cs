/*
 * Login outcome code carried by LoginResponse; None is the default zero value.
 */
namespace Evmefen.Shared.Authorization {
    public enum LoginError {
        None,
        Failed
    }

}
