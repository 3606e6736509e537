// Stand-in for the legacy TLS types of Mono.Security (namespace Mono.Security.Protocol.Tls) that
// Debian's XSP4 4.2 was built against and that Mono 6.8 no longer ships: without them xsp4.exe does
// not load. build-xsp4.sh points a copy of the installed xsp4.exe at this assembly (PatchXsp.cs). Only plain HTTP
// is served: an HTTPS connection is refused.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace Mono.Security.Protocol.Tls
{
    [Flags]
    public enum SecurityProtocolType
    {
        Default = unchecked((int)0xc0000000),
        Ssl2 = 12,
        Ssl3 = 48,
        Tls = 192
    }

    public delegate AsymmetricAlgorithm PrivateKeySelectionCallback(X509Certificate certificate, string targetHost);

    public delegate bool CertificateValidationCallback(X509Certificate certificate, int[] certificateErrors);

    public abstract class SslStreamBase : Stream
    {
        public int CipherStrength { get { return 0; } }

        public int KeyExchangeStrength { get { return 0; } }
    }

    public class SslServerStream : SslStreamBase
    {
        public SslServerStream(Stream stream, X509Certificate serverCertificate, bool clientCertificateRequired, bool ownsStream)
        {
            throw new NotSupportedException("HTTPS is not offered by this XSP4 build.");
        }

        public PrivateKeySelectionCallback PrivateKeyCertSelectionDelegate { get; set; }

        public CertificateValidationCallback ClientCertValidationDelegate { get; set; }

        public override bool CanRead { get { return false; } }

        public override bool CanSeek { get { return false; } }

        public override bool CanWrite { get { return false; } }

        public override long Length { get { throw new NotSupportedException(); } }

        public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }

        public override void Flush() { }

        public override int Read(byte[] buffer, int offset, int count) { throw new NotSupportedException(); }

        public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }

        public override void SetLength(long value) { throw new NotSupportedException(); }

        public override void Write(byte[] buffer, int offset, int count) { throw new NotSupportedException(); }
    }
}
