/*
 * File name constant for the test parameters XML file.
 */
namespace Garvovex.Burn.Common.Constants
{
    public static class FileConstants
    {
        public const string TEST_PARAMETERS_FILE_NAME = "TestParameters.xml";
    }
}
