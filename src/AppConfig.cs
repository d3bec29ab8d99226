using System.Text;
using System.Security.Cryptography;

namespace ClickOnApp;

public static class AppConfig
{
    private static readonly string EncryptedApiKey = "AQAAANCMnd8BFdERjZhLeN/Mj+tNSBMI+nd0d4VKndsuBNVfeNVbPGBATMFFFJAPEWUEWdPLYZEZIXPYXPMkLVWTIIUwthrYxaYO544zMALawPJobLSHxZq7AqNBqUFGSIYOkSCBJEIORIZLVCLnK2k7U5zz/JUNA8V3+eaZ6epVDzPC+2z5L2nL75pHQTHIQNJPH7U5zviz6vg1/32FpAEhw9dyUf7prttYst12JdDCcolyRqEpB0Lb4yaZBSTzorwKCJFVaDwqj3dBDiSiTyW3ELjNkzz9XJYEanLZQnhrw9xWKfx4eYw/ixp1wVWkdnlx6VzH60sxvLcw3FHyrFQe3Tv10L==";
    private static readonly string EncryptedBaseUrl = "AQAAANCMnd8BFdERjHoAwE/Cl+sBAAAA+vk6i6LQokmpVMYitJSsMAQAAAACAAAAAAAQZgAAAAEAACAAAACxyWQuEQhWFqn7TKBlFMXI1nrQOygjtxco2CLPqURxwgAAAAAOgAAAAAIAACAAAAAI9ZjuSPSOqQbpkTjaGoz2tjeUZvcGvXO8Mu1O9BGsMlAAAAD8ZADGZxI9/K7xj8zcHwgurTWY+noOQnCwCubP+2xucMmh1WZZ9bjn0QTpJVHoH009FK4bD296JGd8C5Fi+cPRVIvY/gyL6FJrZFrwonOaskAAAAAR/xrKbUIW7wlU1ad6NruvY9bjfBl2sUPgiyPYgrT9PItPqlSfMmVRpx4NDZHfZOw47fGXwFgRr/r5wHN4Bbvw";
    
    public static string ApiKey => Environment.GetEnvironmentVariable("APP_API_KEY") ?? Decrypt(EncryptedApiKey);
    public static string ApiBaseUrl => Environment.GetEnvironmentVariable("APP_API_BASE_URL") ?? Decrypt(EncryptedBaseUrl);

    private static string Decrypt(string encrypted)
    {
        var decryptedBytes = ProtectedData.Unprotect(Convert.FromBase64String(encrypted), null, DataProtectionScope.LocalMachine);
        return Encoding.UTF8.GetString(decryptedBytes);
    }

    public static string Encrypt(string plainText)
    {
        var encryptedBytes = ProtectedData.Protect(Encoding.UTF8.GetBytes(plainText), null, DataProtectionScope.LocalMachine);
        return Convert.ToBase64String(encryptedBytes);
    }
}
