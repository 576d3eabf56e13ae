// DeviceSim is a stand-in for a real temperature controller. This file adds its assemblies:
// class 19 (assembly setup) holds parameter references, one per member, in each instance
// (instance 1 the write assembly, 2 the read assembly), and member n of class 20 (assembly values)
// in an instance is the parameter that member n of class 19 names in that instance: reading it
// reads that parameter's value, writing it writes that parameter. A reference to class 0 marks an
// unused member.
using System.Collections.Generic;
using System.Linq;
using Talvevan.EZZone.Watbus;

namespace DeviceSim
{
    public partial class Responder
    {
        private const int cASSEMBLY_SETUP_CLASS = 19;
        private const int cASSEMBLY_CLASS = 20;

        /// <summary>
        /// Answers GetValue, SetValue and GetClass for class 20 and returns true; any other
        /// request is left to the dispatcher.
        /// </summary>
        private bool HandleAssembly(byte function, byte[] frame, List<byte> reply)
        {
            switch (function)
            {
                case 0x03:
                case 0x13:
                    // read type, class, member, instance
                    if (frame.Length < 6 || frame[3] != cASSEMBLY_CLASS)
                    {
                        return false;
                    }
                    GetValue(Redirect(frame, 3), reply);
                    PutAddress(reply, 3, frame);
                    return true;
                case 0x04:
                case 0x14:
                    // class, member, instance, value
                    if (frame.Length < 5 || frame[2] != cASSEMBLY_CLASS)
                    {
                        return false;
                    }
                    SetValue(Redirect(frame, 2), reply);
                    PutAddress(reply, 2, frame);
                    return true;
                case 0x05:
                case 0x15:
                    if (frame.Length < 4 || frame[2] != cASSEMBLY_CLASS)
                    {
                        return false;
                    }
                    GetAssemblyClass(frame, reply);
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The member that class 20's member names in the instance, and that member's instance;
        /// exception 2 when the reference is unused or names a member the controller lacks.
        /// </summary>
        private Member AssemblyTarget(int memberId, int instance, out int targetInstance)
        {
            Cmi reference = (Cmi)data.GetMember(cASSEMBLY_SETUP_CLASS, memberId, instance).Values[instance - 1];
            targetInstance = reference.InstanceId;
            return data.GetMember(reference.ClassId, reference.MemberId, reference.InstanceId);
        }

        /// <summary>
        /// A copy of the frame whose class, member and instance (from the position given) are
        /// those of the parameter that the class 20 address names.
        /// </summary>
        private byte[] Redirect(byte[] frame, int position)
        {
            int targetInstance;
            Member target = AssemblyTarget(frame[position + 1], frame[position + 2], out targetInstance);
            byte[] redirected = (byte[])frame.Clone();
            redirected[position] = (byte)target.ClassId;
            redirected[position + 1] = (byte)target.MemberId;
            redirected[position + 2] = (byte)targetInstance;
            return redirected;
        }

        /// <summary>
        /// Puts the class 20 address asked for back into the reply, where the handler echoed the
        /// target's.
        /// </summary>
        private static void PutAddress(List<byte> reply, int position, byte[] frame)
        {
            for (int i = 0; i < 3; i++)
            {
                reply[position + i] = frame[position + i];
            }
        }

        /// <summary>
        /// Request: class, instance. Reply: the GetClass layout, with the value of each member's
        /// target; unused members and those naming what the controller lacks are left out.
        /// </summary>
        private void GetAssemblyClass(byte[] frame, List<byte> reply)
        {
            int instance = frame[3];
            if (instance < 1 || instance > data.GetClass(cASSEMBLY_CLASS).Instances)
            {
                throw new SimException(SimException.UnknownAddress, "no instance " + instance);
            }
            List<byte> members = new List<byte>();
            int count = 0;
            foreach (int memberId in data.GetClass(cASSEMBLY_SETUP_CLASS).Members.Keys.ToList())
            {
                int targetInstance;
                Member target;
                try
                {
                    target = AssemblyTarget(memberId, instance, out targetInstance);
                }
                catch (SimException)
                {
                    continue;
                }
                members.Add((byte)memberId);
                Encode(members, target.Representation, target.Values[targetInstance - 1]);
                count++;
            }
            reply.Add(frame[2]);
            reply.Add(frame[3]);
            reply.Add((byte)count);
            reply.AddRange(members);
        }
    }
}
