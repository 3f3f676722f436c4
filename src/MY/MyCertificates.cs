/*
 * Finds signing certificates in the current user's personal certificate store, identified by their
 * position in the store's collection. A negative number, the default held in NumCertificate, lets
 * GetCertificateFromNumber pick the first certificate that IsQualifiedSignatureCertificate
 * accepts. Any failure is logged and becomes a null result for the caller.
 */
namespace MY;
using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;


public class MyCertificates
{
    /// <summary>
    /// -1 means automatic choice; --cert= overwrites it with an explicit index.
    /// </summary>
    public static int NumCertificate = -1;

    /// <summary>
    /// Accepts a certificate only when its subject holds no quoted CN value, it has a private key,
    /// and its subject contains a dnQualifier attribute.
    /// </summary>
    public static bool IsQualifiedSignatureCertificate(X509Certificate2 aCert)
    {
        // il certiciato del cliente non ha il CN, solo questo può firmare
        if (!aCert.Subject.Contains("CN=\""))
        {
            if (aCert.HasPrivateKey)
            {
                if (aCert.Subject.Contains("dnQualifier"))
                    return (true);
            }
        }
        return (false);
    }


    public static X509Certificate2? GetCertificateFromNumber(int aCertNumber)
    {

        try
        {
            // verifica certificati disponibili
            X509Store mCertStore = new X509Store(StoreLocation.CurrentUser);
            mCertStore.Open(OpenFlags.ReadOnly);
            X509Certificate2Collection allCerts = mCertStore.Certificates;
            if (aCertNumber > allCerts.Count)
                throw new System.InvalidOperationException(STRINGS.MissingCertificate);

            // mette il primo certificato trovabile per la firma
            if (aCertNumber < 0)
            {
                // Scans in store order and stops at the first match, so the lowest qualifying
                // index wins.
                for (int i = 0; i < allCerts.Count; i++)
                {
                    // tiene il primo certificato di persona fisica qualificabile alla firma
                    if (IsQualifiedSignatureCertificate(allCerts[i]))
                    {
                        aCertNumber = i;
                        MyConsole.WriteLine(STRINGS.CertAutomaticSelect + i.ToString());
                        break;
                    }
                }
            }
            // A value that is still negative means no certificate qualified.
            if (aCertNumber < 0)
                throw new System.InvalidOperationException(STRINGS.MissingCertificate);

            X509Certificate2 retCert = null;
            // An explicitly chosen certificate without a private key is rejected, because it
            // cannot sign.
            if (allCerts[aCertNumber].HasPrivateKey)
                retCert = allCerts[aCertNumber];
            else
                throw new System.InvalidOperationException(STRINGS.CertErrorNonPrivate);

            mCertStore.Close();
            return (retCert);
        }
        catch (System.Exception ex)
        {
            // Errors are reported here rather than thrown, so the caller only ever sees null.
            MyConsole.WriteError(ex.ToString());
        }
        return (null);
    }

    public static void PrintAllCertificates()
    {
        try
        {
            var iCount = 0;

            var allCerts = ListCertificates() ?? throw new System.InvalidOperationException(STRINGS.MissingCertificate);
            foreach (var mCert in allCerts)
            {
                var bForSign = IsQualifiedSignatureCertificate(mCert);

                if (mCert.HasPrivateKey)
                    MyConsole.WriteLine(
                    STRINGS.CertNum + iCount.ToString() + "\n"
                    + STRINGS.CertSerial + mCert.SerialNumber + "\n"
                    + STRINGS.CertIssuer + mCert.Issuer + "\n"
                    + STRINGS.CertSubject + mCert.Subject + "\n"
                    + STRINGS.CertThumb + mCert.Thumbprint + "\n"
                    + STRINGS.CertValidity + mCert.NotBefore.ToString() + " / " + mCert.NotAfter.ToString() + "\n"
                    + STRINGS.CertForSign + bForSign.ToString()
                    );
                // The counter advances for every certificate, including those without a private
                // key that are not printed, so the printed numbers match the indexes that --cert=
                // expects.
                iCount++;
            }
        }
        catch (System.Exception ex)
        {
            MyConsole.WriteError(ex.ToString());
        }
    }

    /// <summary>
    /// Returns the whole collection after the store is closed, or null after logging an error.
    /// </summary>
    public static X509Certificate2Collection? ListCertificates()
    {
        try
        {
            // verifica certificati disponibili
            X509Store mCertStore = new X509Store(StoreLocation.CurrentUser);
            mCertStore.Open(OpenFlags.ReadOnly);
            X509Certificate2Collection allCerts = mCertStore.Certificates;
            mCertStore.Close();
            return (allCerts);
        }
        catch (System.Exception ex)
        {
            MyConsole.WriteError(ex.ToString());
        }
        return (null);
    }

}
