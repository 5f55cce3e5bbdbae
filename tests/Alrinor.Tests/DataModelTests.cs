/*
 * Tests the project data model through small hand-worked calculations. It covers copying, equality
 * and ordering of points, change notification, validity rules and JSON dates. It also covers
 * message texts and classification, actor groups, event and condition scheduling, limit checks,
 * TPS corrections, displacements, coordinates and communication parameters. Each test builds its
 * objects directly and compares them with numbers traced by hand. SensorAndActionGroup is
 * internal, so other test classes in the assembly can build the same actor group.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;
using Alrinor.ObtaVia.Core;
using Alrinor.ObtaVia.Core.Data.Project;
using Xunit;

namespace Alrinor.Tests
{
    public class GmModelTests
    {
        /// <summary>
        /// Every point from this helper has ID 3 and a single coordinate.
        /// </summary>
        private static GmPoint Point(string name, double e, double n, double h)
        {
            return new GmPoint(new GmCoordinate(e, n, h)) { ID = 3, Name = name };
        }

        [Fact]
        public void PointCopyEqualsAndOrder()
        {
            GmPoint point = Point("P1", 100, 200, 10);
            // The copy constructor creates new coordinate objects, so editing the copy's
            // coordinate below leaves the original untouched.
            var copy = new GmPoint(point);
            Assert.Equal(point, copy);
            Assert.NotSame(point.Coordinates[0], copy.Coordinates[0]);
            // A point built from one coordinate holds four, and the last is of type typeNullCoord.
            Assert.Equal(4, copy.Coordinates.Count);
            Assert.Equal(GmCoordinate.enumCoordinateType.typeNullCoord, copy.Coordinates[3].Type);

            copy.Coordinates[0].Easting = 100.5;
            Assert.NotEqual(point, copy);
            // Assign rejects anything that is not a point with false; the cast to object selects
            // the object overload.
            Assert.False(point.Assign("not a point"));
            Assert.True(point.Assign((object)copy));
            Assert.Equal(point, copy);

            Assert.True(point.IsValid);
            // A default point is not valid.
            Assert.False(new GmPoint().IsValid);
            // Points order by ID.
            Assert.True(new GmPoint { ID = 1 }.CompareTo(new GmPoint { ID = 2 }) < 0);
            var unchanged = new GmPoint { ID = 2 };
            unchanged.StateOfObject = GmState.Unchanged;
            // An Unchanged point with the higher ID still sorts after the lower one.
            Assert.True(unchanged.CompareTo(new GmPoint { ID = 1 }) > 0);
            Assert.Throws<NullReferenceException>(() => point.CompareTo(null));
        }

        [Fact]
        public void PointCreationTimeMatchesWithinFiveMilliseconds()
        {
            var noon = new DateTime(2020, 5, 1, 12, 0, 0, DateTimeKind.Local);
            var a = new GmPoint { CreationTime = noon };
            var b = new GmPoint { CreationTime = noon.AddMilliseconds(4) };
            // Creation times within five milliseconds of each other count as equal: 4 ms apart
            // matches, 6 ms apart does not.
            Assert.Equal(a, b);
            b.CreationTime = noon.AddMilliseconds(6);
            Assert.NotEqual(a, b);
            // Setting 6 ms plus 7 ticks stores exactly 6 ms: ticks below a millisecond are
            // dropped, and the Local kind is kept.
            b.CreationTime = noon.AddTicks(6 * TimeSpan.TicksPerMillisecond + 7);
            Assert.Equal(noon.AddMilliseconds(6), b.CreationTime);
            Assert.Equal(DateTimeKind.Local, b.CreationTime.Kind);
            Assert.Equal(DateTime.MinValue, new GmPoint().CreationTime);
        }

        [Fact]
        public void SettersRaisePropertyChangedOnlyOnChange()
        {
            var result = new GmResult();
            var names = new List<string>();
            result.PropertyChanged += (s, e) => names.Add(e.PropertyName);
            result.Easting = 1.0;
            // This assignment differs by only 1e-7, so it is treated as no change: no event is
            // raised and Easting stays 1.0.
            result.Easting = 1.0 + 1e-7;
            result.PointId = 4;
            var point = new GmPoint();
            point.PropertyChanged += (s, e) => names.Add(e.PropertyName);
            point.Description = "d";
            var sensor = new GmTpsSensor();
            sensor.PropertyChanged += (s, e) => names.Add(e.PropertyName);
            sensor.AccuracyPpm = 2;
            Assert.Equal(new[] { "Easting", "PointId", "Description", "AccuracyPpm" }, names);
            Assert.True(result.IsModified);
            Assert.Equal(1.0, result.Easting);
        }

        [Fact]
        public void ValidityRules()
        {
            Assert.False(new GmDbAutoExport().IsValid);
            // With a path set, IntervalInDays -1 is accepted while -2 is not.
            Assert.True(new GmDbAutoExport { PathToFiles = "/x", IntervalInDays = -1 }.IsValid);
            Assert.False(new GmDbAutoExport { PathToFiles = "/x", IntervalInDays = -2 }.IsValid);
            // An action needs a type besides its command.
            Assert.False(new GmAction { Command = "run" }.IsValid);
            Assert.True(new GmAction { Command = "run", Type = GmAction.enumActions.eActionSendEMail }.IsValid);
            Assert.False(new GmMessage().IsValid);
            Assert.False(new GmEvent().IsValid);
            Assert.True(new GmMailSetting { SmtpServer = "s", SmtpUser = "u" }.IsValid);
        }

        [Fact]
        public void ResultAndPointSerializeEpochAsUtcString()
        {
            var epoch = new DateTime(2020, 1, 2, 3, 4, 5, 6, DateTimeKind.Utc);
            // Times are set as local values; the serializer has to write them as UTC.
            var result = new GmResult { Epoch = epoch.ToLocalTime(), Easting = 1.5, Point = new GmPoint { Name = "P" } };
            result.Point.CreationTime = epoch.ToLocalTime();

            var serializer = new DataContractJsonSerializer(typeof(GmResult));
            string json;
            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, result);
                json = Encoding.UTF8.GetString(stream.ToArray());
            }
            // Epoch is written as a UTC string with seven fractional digits and Z, and the point's
            // creation time appears under the member name CreationTimeUtc.
            Assert.Contains("\"Epoch\":\"2020-01-02T03:04:05.0060000Z\"", json);
            Assert.Contains("\"CreationTimeUtc\":\"2020-01-02T03:04:05.0060000Z\"", json);

            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(json)))
            {
                var back = (GmResult)serializer.ReadObject(stream);
                // Reading back gives the same instant once converted to UTC.
                Assert.Equal(epoch, back.Epoch.ToUniversalTime());
                Assert.Equal(1.5, back.Easting);
                Assert.Equal("P", back.Point.Name);
            }
        }
    }

    public class GmRuleTests
    {
        [Fact]
        public void MessageTextIsCutAndLineBuilt()
        {
            var message = new GmMessage(GmMessage.enumMessage.typeMessageShortTimeLimitLevel1Exceeded, new string('x', 200));
            // The 200-character text is cut to 127 characters, and MonitoringSysId defaults to 1.
            Assert.Equal(127, message.CustomText.Length);
            Assert.Equal(1, message.MonitoringSysId);
            Assert.True(message.IsValid);
            message.Epoch = new DateTime(2021, 6, 7, 8, 9, 10, DateTimeKind.Local);
            message.CustomText = "1.2 mm";
            message.Point = new GmPoint { Name = "P1" };
            message.GenericSensor = new GmGenericSensor { Name = "S1" };
            // The line is the time as dd.MM.yyyy HH:mm:ss, the project name, S: with the sensor
            // name, P: with the point name, then the custom text, all joined by spaces.
            Assert.Equal("07.06.2021 08:09:10 Prj S:S1 P:P1 1.2 mm", message.GetMessageText("Prj"));
            message.CustomText = "~!5~!";
            // This custom text adds nothing after the point part, while the space before it stays.
            Assert.Equal("07.06.2021 08:09:10 Prj S:S1 P:P1 ", message.GetMessageText("Prj"));
        }

        [Fact]
        public void MessageClassification()
        {
            var exceeded = new GmMessage { Type = GmMessage.enumMessage.typeMessageShortTimeLimitLevel1Exceeded };
            Assert.True(exceeded.IsLimitCheckRelatedMessage);
            Assert.True(exceeded.IsLimitCheckExceededMessage);
            // An exceeded limit message is stored in the database.
            Assert.True(exceeded.IsStoredInDb);
            var notExceeded = new GmMessage { Type = GmMessage.enumMessage.typeMessageAbsoluteLimitLevelNotExceeded };
            Assert.True(notExceeded.IsLimitCheckNotExceededMessage);
            // A not-exceeded message is not stored in the database.
            Assert.False(notExceeded.IsStoredInDb);
            var other = new GmMessage { Type = GmMessage.enumMessage.typeMessagePowerFailure };
            Assert.False(other.IsLimitCheckRelatedMessage);
            other.MessageState = GmMessage.enumMessageState.typeMessageAutoAcknowledged;
            // Auto-acknowledged counts as acknowledged, while a default message does not.
            Assert.True(other.IsAcknowledged);
            Assert.False(new GmMessage().IsAcknowledged);
        }

        [Fact]
        public void ActionNamesAndMessages()
        {
            var action = new GmAction { Type = GmAction.enumActions.eActionSendEMail, Command = new string('c', 200) };
            Assert.Equal("Send e-mail", action.TypeAsString);
            Assert.True(action.IsEMailAction);
            Assert.Equal(GmMessage.enumMessage.typeMessageEMailSuccessfullySent, action.ActionSucceededMessageType);
            Assert.Equal(GmMessage.enumMessage.typeMessageEMailDeliveryFailed, action.ActionFailedMessageType);
            // ToString cuts the 200-character command, so the whole text is 128 characters long.
            Assert.Equal(128, action.ToString().Length);
            action.Type = GmAction.enumActions.eActionExportLandXml;
            // A LandXML export reports success with the query-to-file message type.
            Assert.Equal(GmMessage.enumMessage.typeMessageQueryToFileSuccessful, action.ActionSucceededMessageType);
            action.Type = GmAction.enumActions.eActionBackupDatabase;
            // BackupDatabase has no display name and no failure message type.
            Assert.Equal("", action.TypeAsString);
            Assert.Equal(GmMessage.enumMessage.typeMessageTypesUndef, action.ActionFailedMessageType);
        }

        /// <summary>The actor group EnsureActorGroup builds for an event with generic sensor 5 and action 9.</summary>
        internal static GmActorGroup SensorAndActionGroup()
        {
            var gmEvent = new GmEvent
            {
                GenericSensorId = 5, GenericSensor = new GmGenericSensor { ID = 5, Name = "S5" },
                ActionId = 9, Action = new GmAction { ID = 9, Command = "run" }
            };
            // EnsureActorGroup fills the event's ActorGroup from its sensor and its action.
            GmActorGroupHelper.EnsureActorGroup(ref gmEvent);
            return gmEvent.ActorGroup;
        }

        [Fact]
        public void EnsureActorGroupBuildsItemsFromEvent()
        {
            GmActorGroup group = SensorAndActionGroup();
            Assert.Equal("S5", group.Name);
            Assert.Equal(2, group.Items.Count);
            // New items get negative IDs counting down from -1 and sequence numbers from 0, sensor
            // first, then action.
            Assert.Equal(new[] { -1, -2 }, new[] { group.Items[0].ID, group.Items[1].ID });
            Assert.Equal(new[] { 0, 1 }, new[] { group.Items[0].SequenceNumber, group.Items[1].SequenceNumber });
            Assert.Equal(5, group.Items[0].GenericSensorId);
            Assert.Equal(9, group.Items[1].ActionId);

            var actionOnly = new GmEvent { ActionId = 9, Action = new GmAction { ID = 9, Command = "run" } };
            GmActorGroupHelper.EnsureActorGroup(ref actionOnly);
            // Without a sensor, the group takes the action's command as its name.
            Assert.Equal("run", actionOnly.ActorGroup.Name);
            GmSimpleData data = GmActorGroupHelper.GetGuiData(actionOnly.ActorGroup);
            // The GUI data holds five integers; for an action-only group only the last one, the
            // action ID 9, is set.
            Assert.Equal(new[] { 0, 0, 0, 0, 9 }, new[] { data.GetInt(0), data.GetInt(1), data.GetInt(2), data.GetInt(3), data.GetInt(4) });

            // RemoveActor(0, true) leaves every item marked Deleted, not only the first.
            group.RemoveActor(0, true);
            Assert.All(group.Items, item => Assert.Equal(GmState.Deleted, item.StateOfObject));
        }

        [Fact]
        public void EventTriggersInsideItsWindow()
        {
            var day = new DateTime(2021, 3, 1, 0, 0, 0, DateTimeKind.Local);
            // The window runs from 08:00 to 18:00, and the interval of 600000 ms is ten minutes.
            var gmEvent = new GmEvent { StartTime = day.AddHours(8), EndTime = day.AddHours(18), Interval = 600000 };
            Assert.True(gmEvent.IsActive);
            // Before the window opens, the next trigger is the window's start.
            Assert.Equal(day.AddHours(8), gmEvent.CalculateNextTrigger(day.AddHours(7)));
            // At 08:25 the next ten-minute step is 08:30.
            Assert.Equal(day.AddHours(8.5), gmEvent.CalculateNextTrigger(day.AddHours(8).AddMinutes(25)));
            // At 17:55 the next step would be 18:00, the window's end, so the trigger moves to
            // 08:00 the next day.
            Assert.Equal(day.AddDays(1).AddHours(8), gmEvent.CalculateNextTrigger(day.AddHours(17).AddMinutes(55)));
            Assert.Equal(day.AddDays(1).AddHours(8), gmEvent.CalculateNextTrigger(day.AddHours(19)));

            gmEvent.Continuous = true;
            // A continuous event triggers one second after the given time.
            Assert.Equal(day.AddHours(9).AddSeconds(1), gmEvent.CalculateNextTrigger(day.AddHours(9)));

            var overnight = new GmEvent { StartTime = day.AddHours(22), EndTime = day.AddHours(6), Interval = 3600000 };
            // This window spans midnight, from 22:00 to 06:00. At 01:30 with a one-hour interval,
            // the next trigger is 02:00.
            Assert.Equal(day.AddHours(2), overnight.CalculateNextTrigger(day.AddHours(1).AddMinutes(30)));
            // An event without a window never triggers and is not active.
            Assert.Equal(DateTime.MaxValue, new GmEvent().CalculateNextTrigger(day));
            Assert.False(new GmEvent().IsActive);
        }

        [Fact]
        public void ConditionFindsNextValidWeekday()
        {
            var wednesday = new DateTime(2021, 3, 3, 10, 0, 0);
            var condition = new GmCondition { Options = (int)GmCondition.enumConditionOptions.Day1Monday };
            // Only Monday is allowed, so from a Wednesday the next valid day is five days on, at
            // the same time.
            Assert.Equal(new DateTime(2021, 3, 8, 10, 0, 0), condition.GetNextValidDay(wednesday));
            condition.Options = (int)GmCondition.enumConditionOptions.Day3Wednesday;
            Assert.Equal(wednesday, condition.GetNextValidDay(wednesday));
            condition.Options = 0;
            // With no day option set, every day is valid.
            Assert.Equal(wednesday, condition.GetNextValidDay(wednesday));
        }

        [Fact]
        public void LimitCheckGradesAmount()
        {
            var check = new GmLimitCheck { Tolerance1 = 5, Tolerance2 = 10, Tolerance3 = 20 };
            // Amounts are graded by absolute value against 5, 10 and 20, with each limit itself
            // still inside its level. So -5 is in tolerance, 10 only reaches level 1, -12 reaches
            // level 2 and 20.1 reaches level 3.
            Assert.Equal(GmLimitCheck.EnumLimitCheckResult.IN_TOLERANCE, check.GetLimitCheckResult(-5));
            Assert.Equal(GmLimitCheck.EnumLimitCheckResult.OUT_OF_TOLERANCE1, check.GetLimitCheckResult(10));
            Assert.Equal(GmLimitCheck.EnumLimitCheckResult.OUT_OF_TOLERANCE2, check.GetLimitCheckResult(-12));
            Assert.Equal(GmLimitCheck.EnumLimitCheckResult.OUT_OF_TOLERANCE3, check.GetLimitCheckResult(20.1));
            Assert.True(GmLimitCheck.IsToleranceResult(GmLimitCheck.EnumLimitCheckResult.OUT_OF_TOLERANCE3));
            Assert.False(GmLimitCheck.IsToleranceResult(GmLimitCheck.EnumLimitCheckResult.NOT_ENOUGH_MEASUREMENTS));
        }

        [Fact]
        public void TpsCorrectedDistanceAndAngles()
        {
            var setup = new GmTpsSetup { Orientation = 0.5, VCircleIndexCorr = 0.01, InstrumentHeight = 1.6 };
            var measurement = new GmTpsMeasurement { SlopeDistance = 100, AtmosPpm = 20, RefPpm = -10, HzAngle = 1.0, VAngle = 1.5 };
            // Without a setup, orientation is 0 and the corrected angles equal the raw ones.
            Assert.Equal(0.0, measurement.GetMeasValue(GmObservationType.enumObservationType.typeObservationOrientation));
            Assert.Equal(1.0, measurement.GetMeasValue(GmObservationType.enumObservationType.typeObservationCorrectedHzAngle));
            Assert.Equal(1.5, measurement.GetAllMeasurementValues()[GmObservationType.enumObservationType.typeObservationCorrectedVAngle]);
            measurement.TpsSetup = setup;
            // The corrections are in parts per million: 100 × (1 + 20e-6) = 100.002, and 100 × (1
            // − 10e-6) = 99.999.
            Assert.Equal(100.002, measurement.GetMeasValue(GmObservationType.enumObservationType.typeObservationSlopeDistanceAtmosPpmCorrected), 9);
            Assert.Equal(99.999, measurement.GetMeasValue(GmObservationType.enumObservationType.typeObservationSlopeDistanceRefPpmCorrected), 9);
            // Hz adds the 0.5 orientation to 1.0, and V adds the 0.01 index correction to 1.5.
            Assert.Equal(1.5, measurement.GetMeasValue(GmObservationType.enumObservationType.typeObservationCorrectedHzAngle), 12);
            Assert.Equal(1.51, measurement.GetMeasValue(GmObservationType.enumObservationType.typeObservationCorrectedVAngle), 12);
            // The instrument height comes from the attached setup.
            Assert.Equal(1.6, measurement.GetAllMeasurementValues()[GmObservationType.enumObservationType.typeObservationInstrumentHeight]);
            Assert.True(measurement.IsValidObservationType(GmObservationType.enumObservationType.typeObservationCorrectedVAngle));
            // A TPS measurement does not offer coordinate types such as easting.
            Assert.False(measurement.IsValidObservationType(GmObservationType.enumObservationType.typeObservationEasting));
        }

        [Fact]
        public void ResultDisplacementsAgainstNullCoordinate()
        {
            var nullCoordinate = new GmCoordinate(100, 200, 10);
            var result = new GmResult { Easting = 103, Northing = 204, Height = 22 };
            // The differences from the null coordinate are 3 east, 4 north and 12 up, so the 2D
            // vector is 5 and the 3D vector is 13.
            result.UpdateDisplacements(nullCoordinate, 0.0);
            Assert.Equal(5.0, result.Get2DVector, 9);
            Assert.Equal(13.0, result.Get3DVector, 9);
            // With direction 0, the longitudinal part is the northing difference 4 and the
            // transverse part is the easting difference 3.
            Assert.Equal(4.0, result.LongitudinalDisplacement, 9);
            Assert.Equal(3.0, result.TransverseDisplacement, 9);
            Assert.Equal(12.0, result.HeightDisplacement, 9);
            // Turning the direction by pi/2 swaps them: longitudinal 3, transverse -4.
            result.UpdateDisplacements(nullCoordinate, Math.PI / 2);
            Assert.Equal(3.0, result.LongitudinalDisplacement, 9);
            Assert.Equal(-4.0, result.TransverseDisplacement, 9);
            Assert.Equal(5.0, result.GetMeasValue(GmObservationType.enumObservationType.typeObservation2DVector), 9);
            // A result reports 0 for the Hz angle.
            Assert.Equal(0.0, result.GetMeasValue(GmObservationType.enumObservationType.typeObservationHzAngle));
        }

        [Fact]
        public void CoordinateDistanceAndAzimuth()
        {
            var origin = new GmCoordinate(0, 0, 0);
            Assert.Equal(13.0, origin.GetDistance(3, 4, 12), 12);
            Assert.Equal(5.0, origin.GetDistance(3, 4), 12);
            // Azimuth counts clockwise from north: north is 0, east is pi/2 and west is 3pi/2.
            Assert.Equal(0.0, origin.GetAzimuth(0, 10), 12);
            Assert.Equal(Math.PI / 2, origin.GetAzimuth(10, 0), 12);
            Assert.Equal(3 * Math.PI / 2, origin.GetAzimuth(-10, 0), 12);
            // An easting of 1e-9 with zero northing yields exactly 0.
            Assert.Equal(0.0, origin.GetAzimuth(1e-9, 0));
            // Equals tolerates a 1e-7 offset but not 1e-5, while EqualCoordinates rejects even
            // 1e-7.
            Assert.True(origin.Equals(new GmCoordinate(1e-7, 0, 0)));
            Assert.False(origin.Equals(new GmCoordinate(1e-5, 0, 0)));
            Assert.False(origin.EqualCoordinates(new GmCoordinate(1e-7, 0, 0)));
        }

        [Fact]
        public void CommunicationParametersParse()
        {
            // Serial parameters read COM_port_baud: COM_3_9600 gives COM3 at 9600 and writes back
            // the same raw text.
            var serial = (SerialCommParam)CommunicationParam.CreateFromRawParam("COM_3_9600");
            Assert.Equal("COM3", serial.PortName);
            Assert.Equal(9600, serial.BaudRate);
            Assert.Equal("COM_3_9600", serial.GetRawParam());
            // A baud rate that is not a number resets both fields, which gives COM_1_9600.
            Assert.Equal("COM_1_9600", new SerialCommParam("COM_3_x").GetRawParam());

            // Socket parameters read TCPIP_address_port_password_user and round-trip unchanged.
            var socket = (SocketCommParam)CommunicationParam.CreateFromRawParam("TCPIP_host_502_pw_usr");
            Assert.Equal(new object[] { "host", 502, "pw", "usr" }, new object[] { socket.Address, socket.Port, socket.Password, socket.User });
            Assert.Equal("TCPIP_host_502_pw_usr", socket.GetRawParam());
            Assert.Equal(CommunicationParam.CommunicationType.ctSocket, socket.CommType);

            CommunicationParam none = CommunicationParam.CreateFromRawParam("NONE");
            Assert.IsType<NoCommParam>(none);
            // NONE gives a NoCommParam; two of them compare equal, and neither equals a serial
            // parameter.
            Assert.True(none.Equals(CommunicationParam.CreateFromRawParam("NONE")));
            Assert.False(none.Equals(serial));
            // An unknown prefix or an empty string yields null.
            Assert.Null(CommunicationParam.CreateFromRawParam("USB_1"));
            Assert.Null(CommunicationParam.CreateFromRawParam(""));
        }

        [Fact]
        public void SensorAndObservationTypeClassification()
        {
            Assert.True(GmSensor.IsTpsSensorType(GmSensor.enumGenericSensors.typeGenericSensorTPS1200));
            Assert.False(GmSensor.IsTpsSensorType(GmSensor.enumGenericSensors.typeGenericSensorGPSNMEA));
            Assert.True(new GmGenericSensor { Type = GmSensor.enumGenericSensors.typeGenericSensorGPSNMEA }.IsGpsSensor);
            Assert.False(new GmGenericSensor { Type = GmSensor.enumGenericSensors.typeGenericSensorRainGauge }.IsTpsSensor);

            Assert.True(GmObservationType.IsStoredInObservationsTable(GmObservationType.enumObservationType.typeObservationTemperature));
            // An undefined type number such as 1500 also counts as stored in the observations
            // table.
            Assert.True(GmObservationType.IsStoredInObservationsTable((GmObservationType.enumObservationType)1500));
            Assert.False(GmObservationType.IsStoredInObservationsTable(GmObservationType.enumObservationType.typeObservationHzAngle));
            Assert.True(GmObservationType.IsStoredInResultsTable(GmObservationType.enumObservationType.typeObservationAdjustedHeight));
            Assert.True(GmObservationType.IsStoredInTpsMeasurementsTable(GmObservationType.enumObservationType.typeObservationRefPpm));
            Assert.True(GmObservationType.IsStoredInTPSSetupsTable(GmObservationType.enumObservationType.typeObservationOrientation));
            // The instance method classifies an observation type by its ID, here 406.
            Assert.True(new GmObservationType { ID = 406 }.IsStoredInResultsTable());
        }
    }
}
