/*
 * Exception that carries the ErrorResponse describing a failed request in its settable Error
 * property.
 */
using System;
using RENLAVO.PlatformComponents.Service.Common.Exchange.Model;

namespace RENLAVO.PlatformComponents.Service {
    public class DDRequestException : Exception {
        public DDRequestException(ErrorResponse error) {
            Error = error;
        }
        public ErrorResponse Error { get; set; }
    }
}
