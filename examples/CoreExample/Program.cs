using System;
using System.Linq;
using Alrinor.ObtaVia.Core;
using Alrinor.ObtaVia.Core.Data.Project;

namespace CoreExample
{
    /// <summary>
    /// Does a monitoring program's part with the core library: starts it for a project, keeps a setting,
    /// computes the displacement of a moved point, grades it and prints the message line.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.WriteLine("usage: CoreExample.exe <data root folder> <project name>");
                return 1;
            }

            // where an installation keeps the root, then start the core for the project
            RegistryBasic.DataRootPath = args[0];
            InitCore.Init(args[1], null);

            string format = GlobalSettings.DateTimeFormat;
            GlobalSettings.SetValue("LastExampleRun", DateTime.Now.ToString(format));
            Console.WriteLine("Setting DateTimeFormat: {0}, LastExampleRun: {1}", format, GlobalSettings.GetValue("LastExampleRun", null));

            // a point set up at its null position, now measured 3 mm east and 4 mm north of it
            var point = new GmPoint(new GmCoordinate(1000.0, 2000.0, 500.0)) { ID = 1, Name = "P1" };
            GmCoordinate nullCoordinate = point.Coordinates.First(c => c.Type == GmCoordinate.enumCoordinateType.typeNullCoord);
            GmCoordinate current = point.Coordinates.First(c => c.Type == GmCoordinate.enumCoordinateType.typeCurrentCoord);
            current.Easting += 0.003;
            current.Northing += 0.004;

            var result = new GmResult { Point = point, PointId = point.ID, Epoch = DateTime.Now, Easting = current.Easting, Northing = current.Northing, Height = current.Height };
            result.UpdateDisplacements(nullCoordinate, 0.0);
            Console.WriteLine("Point {0}: E={1:0.000} N={2:0.000} H={3:0.000}", point.Name, result.Easting, result.Northing, result.Height);
            Console.WriteLine("Displacement 2D={0:0.0} mm, 3D={1:0.0} mm, longitudinal={2:0.0} mm, transverse={3:0.0} mm",
                result.Get2DVector * 1000, result.Get3DVector * 1000, result.LongitudinalDisplacement * 1000, result.TransverseDisplacement * 1000);

            var limitCheck = new GmLimitCheck { Name = "2D absolute", Active = true, Tolerance1 = 0.002, Tolerance2 = 0.004, Tolerance3 = 0.010 };
            GmLimitCheck.EnumLimitCheckResult grade = limitCheck.GetLimitCheckResult(result.Get2DVector);
            Console.WriteLine("Limit check '{0}' (2/4/10 mm): {1}", limitCheck.Name, grade);

            var messageTypes = new[]
            {
                GmMessage.enumMessage.typeMessageAbsoluteLimitLevelNotExceeded,
                GmMessage.enumMessage.typeMessageAbsoluteLimitLevel1Exceeded,
                GmMessage.enumMessage.typeMessageAbsoluteLimitLevel2Exceeded,
                GmMessage.enumMessage.typeMessageAbsoluteLimitLevel3Exceeded
            };
            var message = new GmMessage(messageTypes[(int)grade], string.Format("2D {0:0.0} mm", result.Get2DVector * 1000)) { Point = point };
            Console.WriteLine("Message: {0}", message.GetMessageText(args[1]));

            Console.WriteLine("Log files: {0}", GlobalFilesAndPaths.LogFilesPath);
            Console.WriteLine("Config file: {0}", GlobalSettings.ConfigFile);
            return 0;
        }
    }
}
