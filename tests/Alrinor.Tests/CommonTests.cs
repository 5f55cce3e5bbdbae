/*
 * Tests for the common library: value-copying collections and the array, list and equality
 * helpers, a GZip round trip, hash strings, directory clean-up, the unhandled-exception handler
 * and the string and sequence extensions. Item gives the collections a type they can compare,
 * order and copy into. TempFolder hands each test its own empty folder, so the file tests do not
 * share files. DumpHelper's path settings are static, so the values set in its test stay in force
 * for any later use in the same run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Alrinor.Common;
using Alrinor.Common.IO;
using Alrinor.Common.IO.Compression;
using Alrinor.Common.Security;
using log4net.Appender;
using log4net.Config;
using Xunit;

namespace Alrinor.Tests
{
    /// <summary>A value type for the assignable collections.</summary>
    public class Item : IEquatable<Item>, IComparable, IComparable<Item>, IAssignable<Item>
    {
        /// <summary>
        /// Item's equality, hash and order all depend only on this field.
        /// </summary>
        public int Value;
        public Item() { }
        public Item(int value) { Value = value; }
        public bool Equals(Item other) => other != null && other.Value == Value;
        public override bool Equals(object obj) => Equals(obj as Item);
        public override int GetHashCode() => Value;
        public int CompareTo(object obj) => CompareTo(obj as Item);
        public int CompareTo(Item other) => Value.CompareTo(other.Value);
        /// <summary>
        /// Copies the value into this existing instance and reports success. The collections use
        /// this to copy content without sharing references.
        /// </summary>
        public bool Assign(Item other) { Value = other.Value; return true; }
        public override string ToString() => Value.ToString();
    }

    public class AssignableCollectionTests
    {
        /// <summary>
        /// Builds the list in argument order. For example, List(1, 2) holds items 1 and 2 in that
        /// order.
        /// </summary>
        private static AssignableList<Item> List(params int[] values)
        {
            var list = new AssignableList<Item>();
            list.AddRange(values.Select(v => new Item(v)));
            return list;
        }

        [Fact]
        public void ListAssignCopiesIntoNewItems()
        {
            var source = List(1, 2);
            var copy = List(7);
            Assert.True(copy.Assign(source));
            Assert.Equal(source, copy);
            // The copy is equal by value but holds different item objects, so Assign copies items
            // rather than sharing them. Assigning null fails, and assigning a list to itself
            // succeeds without changing its two items.
            Assert.NotSame(source[0], copy[0]);
            Assert.False(copy.Assign(null));
            Assert.True(copy.Assign(copy));
            Assert.Equal(2, copy.Count);
        }

        [Fact]
        public void ListEqualityAndOrder()
        {
            Assert.NotEqual(List(1, 2), List(2, 1));
            // Equality depends on order, but the hash does not: [1,2] and [2,1] get the same hash
            // while they are not equal.
            Assert.Equal(List(1, 2).GetHashCode(), List(2, 1).GetHashCode());
            // The shorter list sorts first regardless of its items ([9] < [1,2]). Lists of the
            // same length compare item by item ([1,3] > [1,2]), and any list sorts after null.
            Assert.True(List(9).CompareTo(List(1, 2)) < 0);
            Assert.True(List(1, 3).CompareTo(List(1, 2)) > 0);
            Assert.Equal(1, List(1).CompareTo(null));
            Assert.Equal("1" + Environment.NewLine + "2" + Environment.NewLine, List(1, 2).ToString());
        }

        [Fact]
        public void DictionaryAssignEqualsCompareAndToString()
        {
            var source = new AssignableDictionary<Item, Item> { { new Item(1), new Item(10) } };
            var copy = new AssignableDictionary<Item, Item> { { new Item(5), new Item(5) } };
            Assert.True(copy.Assign(source));
            Assert.Equal(source, copy);
            Assert.Equal(0, copy.CompareTo(source));
            // ToString writes one "Key=…, Value=…" line per entry, each ended by a newline.
            Assert.Equal("Key=1, Value=10" + Environment.NewLine, copy.ToString());
            copy[new Item(1)] = new Item(11);
            Assert.NotEqual(source, copy);
            // Once copy maps key 1 to 11, it sorts after source, whose value there is 10. Adding a
            // second entry also makes copy sort after source.
            Assert.True(source.CompareTo(copy) < 0);
            copy.Add(new Item(2), new Item(0));
            Assert.True(copy.CompareTo(source) > 0);
        }

        [Fact]
        public void ArrayHelperRules()
        {
            // Two null arrays are equal, but null and non-null are not. Otherwise arrays are
            // compared item by item.
            Assert.True(ArrayHelper.IsEqual(null, null));
            Assert.False(ArrayHelper.IsEqual(new object[] { 1 }, null));
            Assert.True(ArrayHelper.IsEqual(new object[] { 1, "a" }, new object[] { 1, "a" }));
            Assert.False(ArrayHelper.IsEqual(new object[] { 1 }, new object[] { 2 }));
            Assert.True(ArrayHelper.CompareTo(new[] { 9 }, new[] { 1, 2 }) < 0);
            Assert.True(ArrayHelper.CompareTo(null, new[] { 1 }) < 0);
            Assert.True(ArrayHelper.CompareTo(new[] { 2 }, new[] { 1 }) > 0);

            Item[] target = null;
            var source = new[] { new Item(3) };
            // Assign into a null target creates the array and fills it with new copies.
            // AssignNative with a null source sets the target to null and still returns true.
            Assert.True(ArrayHelper.Assign(ref target, source));
            Assert.Equal(3, target[0].Value);
            Assert.NotSame(source[0], target[0]);
            Assert.True(ArrayHelper.AssignNative(ref target, null));
            Assert.Null(target);
        }

        [Fact]
        public void ListHelperRules()
        {
            // With a key selector the order of the items does not matter, so [2,1] equals [1,2].
            // Without one it does. An empty list never equals null.
            Assert.True(ListHelper.IsEqual(new List<int> { 2, 1 }, new List<int> { 1, 2 }, x => x));
            Assert.False(ListHelper.IsEqual(new List<int> { 2, 1 }, new List<int> { 1, 2 }));
            Assert.False(ListHelper.IsEqual(new List<int>(), null));
            Assert.True(ListHelper.CompareTo(new List<int> { 9 }, new List<int> { 1, 2 }) < 0);
            Assert.True(ListHelper.CompareTo(new List<int> { 1 }, null) > 0);

            List<Item> target = null;
            Assert.True(ListHelper.Assign(ref target, new List<Item> { new Item(4) }));
            Assert.Equal(4, target.Single().Value);
        }

        [Fact]
        public void EqualsHelperSortsNullLastAndSwapperSwaps()
        {
            Assert.True(EqualsHelper.IsEqual<string>(null, null));
            Assert.False(EqualsHelper.IsEqual("a", null));
            // Null sorts after a value: CompareTo(null, 1) returns 1 and CompareTo(1, null)
            // returns -1.
            Assert.Equal(1, EqualsHelper.CompareTo(null, 1));
            Assert.Equal(-1, EqualsHelper.CompareTo(1, null));
            int a = 1, b = 2;
            Swapper.Swap(ref a, ref b);
            Assert.Equal(new[] { 2, 1 }, new[] { a, b });
        }
    }

    public class GZipTests
    {
        [Fact]
        public void FileComesBackByteForByte()
        {
            string dir = TempFolder.Create();
            // The pattern i*7 % 251 repeats, so the data compresses; for example i = 40 gives 280
            // % 251 = 29. UnZipFile takes the target file first and the .gz file second.
            byte[] data = Enumerable.Range(0, 20000).Select(i => (byte)(i * 7 % 251)).ToArray();
            File.WriteAllBytes(dir + "a.bin", data);
            GZip.ZipFile(dir + "a.bin", dir + "a.gz");
            GZip.UnZipFile(dir + "b.bin", dir + "a.gz");
            Assert.Equal(data, File.ReadAllBytes(dir + "b.bin"));
            Assert.True(new FileInfo(dir + "a.gz").Length < data.Length);
        }
    }

    public class HashTests
    {
        [Fact]
        public void Sha1AndMd5OfKnownText()
        {
            // Each hash is checked in three forms: lower-case hex, Base64 of the same bytes, and
            // raw bytes. The 20-byte SHA-1 length and the first MD5 byte 0x90, which matches the
            // hex pair "90", tie those forms together.
            Assert.Equal("a9993e364706816aba3e25717850c26c9cd0d89d", Hash.GetSHA1HashAsHexString("abc"));
            Assert.Equal("qZk+NkcGgWq6PiVxeFDCbJzQ2J0=", Hash.GetSHA1HashAsBase64String("abc"));
            Assert.Equal(20, Hash.GetSHA1Hash("abc").Length);
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Hash.GetMD5HashAsHexString("abc"));
            Assert.Equal("kAFQmDzST7DWlj99KOF/cg==", Hash.GetMD5HashAsBase64String("abc"));
            Assert.Equal(0x90, Hash.GetMD5Hash("abc")[0]);
        }
    }

    public class DirectoryCleanUpTests
    {
        [Fact]
        public void OldFilesAndEmptiedFoldersGo()
        {
            string dir = TempFolder.Create();
            Directory.CreateDirectory(dir + "old");
            Directory.CreateDirectory(dir + "empty");
            File.WriteAllText(dir + "old/a.txt", "a");
            File.WriteAllText(dir + "new.txt", "n");
            // The file is three days old and the cutoff is one day, so the gap also covers the
            // difference between UTC and local time.
            File.SetLastWriteTimeUtc(dir + "old/a.txt", DateTime.UtcNow.AddDays(-3));

            // The old file goes, its emptied folder goes with it, the empty folder goes, and the
            // recent file stays.
            Assert.True(DirectoryCleanUp.CleanUpDirectory(dir, DateTime.Now.AddDays(-1), true, dir));
            Assert.False(Directory.Exists(dir + "old"));
            Assert.False(Directory.Exists(dir + "empty"));
            Assert.True(File.Exists(dir + "new.txt"));

            File.Delete(dir + "new.txt");
            // With the folder itself passed as the last argument, it survives even when empty.
            // With null in that place, the same empty folder is removed.
            Assert.True(DirectoryCleanUp.CleanUpDirectory(dir, DateTime.Now, false, dir));
            Assert.True(Directory.Exists(dir));
            Assert.True(DirectoryCleanUp.CleanUpDirectory(dir, DateTime.Now, false, null));
            Assert.False(Directory.Exists(dir));
        }

        [Fact]
        public void BadInputGivesFalse()
        {
            // A null path and a folder that does not exist both give false rather than an
            // exception.
            Assert.False(DirectoryCleanUp.CleanUpDirectory(null, DateTime.Now, true, null));
            Assert.False(DirectoryCleanUp.CleanUpDirectory(TempFolder.Create() + "missing", DateTime.Now, true, null));
        }
    }

    public class DumpHelperTests
    {
        [Fact]
        public void UnhandledExceptionWritesDescriptionAndLogs()
        {
            string dir = TempFolder.Create();
            var memory = new MemoryAppender();
            // Routes log4net output into memory so the test can search the logged messages.
            BasicConfigurator.Configure(memory);
            DumpHelper.FilePath = dir + "Dumps";
            DumpHelper.FileNameId = "_t";

            // raised the way the runtime raises it, through the event's delegate
            UnhandledExceptionEventHandler handler = DumpHelper.DomainUnhandledException;
            // Passes an outer exception with an inner one and a non-terminating flag. The
            // description written must contain both messages.
            handler.DynamicInvoke(this, new UnhandledExceptionEventArgs(new Exception("outer", new Exception("inner")), false));

            string description = Directory.GetFiles(dir + "Dumps", "*_t.description").Single();
            AssemblyName entry = Assembly.GetEntryAssembly().GetName();
            // The description file name starts with the entry assembly's name and version and ends
            // with the "_t" id set above.
            Assert.StartsWith(entry.Name + "_" + entry.Version + "_", Path.GetFileName(description));
            string text = File.ReadAllText(description);
            Assert.Contains("outer", text);
            Assert.Contains("inner", text);
            Assert.Contains(memory.GetEvents(), e => e.RenderedMessage.Contains("Unhandled exception"));
        }
    }

    public class ExtensionTests
    {
        [Fact]
        public void ConcatenateWithPrefixSuffixAndNull()
        {
            Assert.Equal("[a,b]", new[] { "a", "b" }.Concatenate(",", "[", "]"));
            // Empty strings are skipped, and the separator defaults to nothing. A null sequence or
            // null prefix throws, naming the argument.
            Assert.Equal("a", new[] { "", "a" }.Concatenate(","));
            Assert.Equal("ab", new[] { "a", "b" }.Concatenate());
            Assert.Equal("values", Assert.Throws<ArgumentNullException>(() => ((string[])null).Concatenate()).ParamName);
            Assert.Equal("prefix", Assert.Throws<ArgumentNullException>(() => new[] { "a" }.Concatenate(",", null, "")).ParamName);
        }

        [Fact]
        public void Base64RoundTrips()
        {
            Assert.Equal("aGk=", "hi".EncodeToBase64());
            // The round trip keeps non-ASCII characters unchanged.
            Assert.Equal("Grüße ?>", "Grüße ?>".EncodeToBase64().DecodeFromBase64());
            string url = "??>>".EncodeToBase64ForUrl();
            // The URL form must contain neither '+' nor '/' and still decode back to the same
            // text.
            Assert.DoesNotContain("+", url);
            Assert.DoesNotContain("/", url);
            Assert.Equal("??>>", url.DecodeFromBase64ForUrl());
            // A single character is not a valid Base64 length, so decoding it throws
            // FormatException.
            Assert.Throws<FormatException>(() => "a".DecodeFromBase64());
        }

        [Fact]
        public void EnumerableExtensionsAndExceptionHelper()
        {
            Assert.True(new int[0].Empty());
            Assert.False(new[] { 1 }.Empty());
            var seen = new StringBuilder();
            // The indexed ForEach passes each item with its position and returns the sequence, so
            // a second ForEach can run on it: "a0b1ab".
            new[] { "a", "b" }.ForEach((s, i) => seen.Append(s + i)).ForEach(s => seen.Append(s));
            Assert.Equal("a0b1ab", seen.ToString());
            // Compares items in order across different collection types. A null sequence never
            // equals a non-null one.
            Assert.True(EnumerableExtensions.Equals(new[] { 1, 2 }, new List<int> { 1, 2 }));
            Assert.False(EnumerableExtensions.Equals(new[] { 1, 2 }, new[] { 2, 1 }));
            Assert.False(EnumerableExtensions.Equals(null, new[] { 1 }));
            // Joins the messages of the exception and its inner exceptions with nothing between
            // them. A null exception gives an empty string.
            Assert.Equal("ab", ExceptionHelper.GetMessage(new Exception("a", new Exception("b"))));
            Assert.Equal("", ExceptionHelper.GetMessage(null));
        }
    }

    /// <summary>Creates empty temporary folders for the tests.</summary>
    public static class TempFolder
    {
        public static string Create()
        {
            // A GUID in "N" form makes the folder unique for each call. The path ends with a
            // separator, so tests append names by plain concatenation, such as dir + "a.bin".
            string dir = Path.Combine(Path.GetTempPath(), "alrinor-tests", Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(dir);
            return dir;
        }
    }
}
