/*
 * Abstraction for building configured FluentFTP clients from connection settings.
 */
using FluentFTP;
using FluentFTP.Proxy;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.FileTransfer.Ftp
{
	public interface IFtpClientFactory
    {
        IFtpClient CreateClient(FtpConnectionSettings connectionSettings);
    }
}
