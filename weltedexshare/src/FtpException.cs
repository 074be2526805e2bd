/*
 * Defines the exception for FTP failures, carrying a message and, optionally, the exception that
 * caused it.
 */
using System;
using System.Net.Sockets;
using System.Net.NetworkInformation;

namespace weltedex.share
{
    public class FtpException : Exception
    {
        public FtpException(string message)
            : base(message)
        { }

        public FtpException(string message, Exception innerException)
            : base(message, innerException)
        { }
    }
}
