/*
 * Holds the fields of one request: a start address, a register count, a subscriber count, a query
 * kind, and an optional channel, command byte and parameter bytes. Four constructors fill
 * different subsets of these fields. Each constructor sets the fields it does not take to zero or
 * null, except the last one, which fixes the subscriber count at 1.
 */
using System;
namespace AUP_Console
{
    class Request
    {
        public enum Type
        {
            Cyclic,
            Once,
            Command,
            Save
        }

        public ushort Address;
        public ushort NumberOfRegisters;
        public ushort NumberOfSubscribers;
        public Type QueryType;
        public byte ChannelName;
        public byte Command;
        /// <summary>
        /// Stays null unless a constructor taking a byte array is used, so code reading a Request
        /// must allow for null.
        /// </summary>
        public byte[] Parameters;

        public Request(ushort address, ushort numberOfRegisters, ushort numberOfSubscribers, Type queryType)
        {
            Address = address;
            NumberOfRegisters = numberOfRegisters;
            NumberOfSubscribers = numberOfSubscribers;
            QueryType = queryType;
            ChannelName = 0;
            Command = 0;
            Parameters = null;
        }

        /// <summary>
        /// Carries a channel and a single command byte, with no parameter bytes.
        /// </summary>
        public Request(ushort address, ushort numberOfRegisters, ushort numberOfSubscribers, Type queryType, byte channelName, byte command)
        {
            Address = address;
            NumberOfRegisters = numberOfRegisters;
            NumberOfSubscribers = numberOfSubscribers;
            QueryType = queryType;
            ChannelName = channelName;
            Command = command;
            Parameters = null;
        }

        public Request(ushort address, ushort numberOfRegisters, ushort numberOfSubscribers, Type queryType, byte channelName, byte[] parameters)
        {
            Address = address;
            NumberOfRegisters = numberOfRegisters;
            NumberOfSubscribers = numberOfSubscribers;
            QueryType = queryType;
            ChannelName = channelName;
            Command = 0;
            Parameters = parameters;
        }

        /// <summary>
        /// Takes parameter bytes but no channel or command, so ChannelName and Command stay at 0.
        /// </summary>
        public Request(ushort address, ushort numberOfRegisters, Type queryType, byte[] parameters)
        {
            Address = address;
            NumberOfRegisters = numberOfRegisters;
            NumberOfSubscribers = 1;
            QueryType = queryType;
            ChannelName = 0;
            Command = 0;
            Parameters = parameters;
        }
    }
}
