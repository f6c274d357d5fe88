/*
 * Tests how exceptions are stored and rebuilt. GetObject turns a row's ExcId into the matching
 * exception type, and GetId maps any exception back to a number. Messages fill {n} placeholders
 * from the complement or append it after " - ". BrabevexMessageManager collects messages into a
 * list and raises them, and the thread's execution info gathers them.
 */
using System;
using System.Data;
using Brabevex.Context;
using Brabevex.Dto;
using Brabevex.Exception;
using Brabevex.Message;
using Brabevex.Primitive;
using Brabevex.Reflection;
using Xunit;

namespace Brabevex.Tests
{
    public class ExceptionMessageTests
    {
        /// <summary>
        /// ExcId is typed object so that the tests can store DBNull or text in it. Description and
        /// DescCompl are what the message falls back to.
        /// </summary>
        private static DataRow ExcRow(object excId, string excMessage)
        {
            DataTable table = new DataTable();
            table.Columns.Add("ExcId", typeof(object));
            table.Columns.Add("ExcMessage");
            table.Columns.Add("Description");
            table.Columns.Add("DescCompl");
            return table.Rows.Add(excId, excMessage, "Described", "more");
        }

        /// <summary>
        /// Ids with no Brabevex type of their own (0, 9000 and 4242) give a plain System.Exception.
        /// 8000 gives ApplicationException. In every case the stored message becomes Message.
        /// </summary>
        [Theory]
        [InlineData(0, typeof(System.Exception))]
        [InlineData(1000, typeof(BrabevexException))]
        [InlineData(1001, typeof(BrabevexPermissionException))]
        [InlineData(1002, typeof(BrabevexModelingException))]
        [InlineData(1003, typeof(BrabevexNavigationException))]
        [InlineData(1004, typeof(BrabevexStructException))]
        [InlineData(1005, typeof(BrabevexConstraintException))]
        [InlineData(1006, typeof(BrabevexLoadException))]
        [InlineData(1007, typeof(BrabevexInvalidFormatException))]
        [InlineData(1008, typeof(BrabevexUserException))]
        [InlineData(1999, typeof(BrabevexUnknownException))]
        [InlineData(2000, typeof(BrabevexApplicationException))]
        [InlineData(8000, typeof(ApplicationException))]
        [InlineData(9000, typeof(System.Exception))]
        [InlineData(4242, typeof(System.Exception))]
        public void GetObjectMakesTheExceptionOfTheRowsId(int excId, Type expected)
        {
            System.Exception e = BrabevexException.GetObject(ExcRow(excId, "Stored message"));
            Assert.IsType(expected, e);
            Assert.Equal("Stored message", e.Message);
            if (e is BrabevexException)
            {
                Assert.Equal(excId, ((BrabevexException)e).Id);
                // Only Brabevex types carry an Id, and GetId on the rebuilt object returns that
                // same number.
                Assert.Equal(excId, BrabevexException.GetId(e));
            }
        }

        [Fact]
        public void NullDbNullAndUnreadableRows()
        {
            // A null row gives null and an empty message, and a DBNull id gives no object at all.
            Assert.Null(BrabevexException.GetObject(null));
            Assert.Equal("", BrabevexException.GetMessage(null));
            Assert.Null(BrabevexException.GetObject(ExcRow(DBNull.Value, "x")));
            // An id that is not a number gives 0.
            Assert.Equal(0, BrabevexException.GetId(ExcRow("not a number", "x")));
            // With an empty ExcMessage, the message is built from Description and DescCompl.
            Assert.Equal("Described - more", BrabevexException.GetMessage(ExcRow(1000, "")));
            // Plain framework exceptions get the ids 8000 and 9000, the same ones that GetObject
            // maps back to their types.
            Assert.Equal(8000, BrabevexException.GetId(new ApplicationException()));
            Assert.Equal(9000, BrabevexException.GetId(new System.Exception()));
        }

        [Fact]
        public void MessageIsPersonalizedOrKeepsItsComplement()
        {
            // The {0} placeholder takes the complement, so nothing is left in MessageCompl.
            BrabevexException filled = new BrabevexException("Res", "1", "Field {0} is missing", "Name");
            Assert.Equal("Field Name is missing", filled.FullMessage);
            Assert.Equal("", filled.MessageCompl);

            // Without a placeholder, the complement is appended after " - ".
            BrabevexException plain = new BrabevexException("Res", "1", "Plain text", "extra");
            Assert.Equal("Plain text - extra", plain.FullMessage);
            System.Exception cause = new FormatException("cause");
            // When an exception is passed last, it becomes InnerException.
            Assert.Same(cause, new BrabevexException("Res", "1", "extra", cause).InnerException);

            Assert.Equal("Field A of B", BrabevexMessageManager.PersonalizeMessage("Field {0} of {1}", new[] { "A", "B" }));
            // With a null argument, {0} is replaced by nothing and {1} is left as it is.
            Assert.Equal("Field  of {1}", BrabevexMessageManager.PersonalizeMessage("Field {0} of {1}", (string)null));
            Assert.Equal("Described - more", BrabevexExceptionInfo.GetFullDescription("Described", "more"));
            Assert.Equal("Described", BrabevexExceptionInfo.GetFullDescription("Described", ""));
        }

        [Fact]
        public void MessageManagerFindsRegistersAndRaises()
        {
            // An empty or null list holds no exception.
            BrabevexMessageList messages = new BrabevexMessageList();
            Assert.False(BrabevexMessageManager.HasException(messages, true));
            Assert.False(BrabevexMessageManager.HasException(null, true));

            BrabevexException e = new BrabevexException("Res", "1", "Plain text", "extra");
            BrabevexMessageManager.RegisterMessage(e, messages);
            Assert.Same(e, Assert.Single(messages));
            Assert.True(BrabevexMessageManager.HasException(messages, false));
            // With its second argument true, HasException throws a BrabevexAlertException that
            // carries the full message of the registered exception instead of returning.
            BrabevexAlertException alert = Assert.Throws<BrabevexAlertException>(() => BrabevexMessageManager.HasException(messages, true));
            Assert.Equal("Plain text - extra", alert.Message);
            // With no list to register into, RegisterMessage throws the exception itself.
            Assert.Same(e, Assert.Throws<BrabevexException>(() => BrabevexMessageManager.RegisterMessage(e, null)));
        }

        [Fact]
        public void ExecutionInfoCollectsMessages()
        {
            BrabevexThreadContext thread = ValueTypeTests.NewThread();
            BrabevexExecutionInfo info = thread.ExecutionInfo;
            info.AddMessage(new BrabevexUserException("first"));
            // Raise looks up message 13 of BrabevexGn and keeps the given text as its complement.
            // The SException set afterwards still becomes InnerException, because the message is
            // added after it is set.
            thread.Exception.Raise("BrabevexGn", 13, "ana.example.org");
            thread.Exception.SException = new FormatException("no name");
            info.AddMessage(thread.Exception);
            Assert.Equal(2, info.Messages.Count);
            Assert.Equal("first", info.Messages[0].FullMessage);
            Assert.Equal("The e-mail address must have a name before the @. - ana.example.org", info.Messages[1].FullMessage);
            Assert.Same(thread.Exception.SException, ((BrabevexException)info.Messages[1]).InnerException);
            info.Clear();
            Assert.Empty(info.Messages);
        }
    }
}
