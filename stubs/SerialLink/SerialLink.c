/*
 * Stand-in for the native serial link driver (SerialLink64.dll) that 003's Serial class
 * imports. No serial bus or controller is here: a frame sent to the simulated bus address is
 * handed to the DeviceSim stand-in as one UDP datagram on 127.0.0.1, and its reply datagram is
 * delivered through the up-call after the token call has returned. Frames for any other address
 * time out, as on a bus where nothing answers.
 *
 * Settings (environment): SERIALLINK_PORT, the port number it answers for (default 0, as
 * /dev/ttyS0);
 * SERIALLINK_ADDRESS, the simulated bus address (default 16, the controller at zone 1);
 * SERIALLINK_ZONES, how many zones from that address answer (default 1): the controller at the
 * address plus N goes to DeviceSim's port plus N;
 * DEVICESIM_PORT, DeviceSim's UDP port (default 44820).
 */
#include <arpa/inet.h>
#include <netinet/in.h>
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <sys/socket.h>
#include <sys/time.h>
#include <unistd.h>

typedef uint8_t (*TokenObtained)(void);
typedef void (*UpCall)(void *adu, uint8_t source, uint16_t size, int32_t frameStatus);

static TokenObtained tokenObtained;
static UpCall upCall;
static pthread_t linkThread;
static volatile int running;
static int udpSocket = -1;

/* the frame handed over during the current token call */
static uint8_t frame[1024];
static uint16_t frameSize;
static uint8_t frameDestination;
static uint8_t frameExpectingReply;
static int framePending;

static int setting(const char *name, int fallback)
{
    const char *value = getenv(name);
    return value != NULL ? atoi(value) : fallback;
}

static void transfer(void)
{
    uint8_t reply[1024];
    ssize_t got = -1;

    int zone = frameDestination - setting("SERIALLINK_ADDRESS", 16);

    if (zone >= 0 && zone < setting("SERIALLINK_ZONES", 1))
    {
        struct sockaddr_in sim;
        memset(&sim, 0, sizeof(sim));
        sim.sin_family = AF_INET;
        sim.sin_port = htons((uint16_t)(setting("DEVICESIM_PORT", 44820) + zone));
        sim.sin_addr.s_addr = htonl(INADDR_LOOPBACK);

        /* a reply that came too late for an earlier frame is dropped */
        while (recv(udpSocket, reply, sizeof(reply), MSG_DONTWAIT) > 0)
            ;
        sendto(udpSocket, frame, frameSize, 0, (struct sockaddr *)&sim, sizeof(sim));
        if (frameExpectingReply)
            got = recv(udpSocket, reply, sizeof(reply), 0);
    }
    else if (frameExpectingReply)
    {
        usleep(20000);
    }

    if (!frameExpectingReply)
        return;
    if (got > 1)
        upCall(reply, frameDestination, (uint16_t)got, 0);
    else
        upCall(frame, frameDestination, 0, 1);
}

static void *linkLoop(void *unused)
{
    (void)unused;
    while (running)
    {
        framePending = 0;
        if (tokenObtained() && framePending)
            transfer();
        else
            usleep(2000);
    }
    return NULL;
}

short WatbusLink_Init(uint8_t portName, uint8_t nodeAddress, TokenObtained fnTokenObtained, UpCall fnUpcall)
{
    struct timeval timeout = { 0, 300000 };
    (void)nodeAddress;

    if (running || portName != setting("SERIALLINK_PORT", 0))
        return -1;
    udpSocket = socket(AF_INET, SOCK_DGRAM, 0);
    if (udpSocket < 0)
        return -1;
    setsockopt(udpSocket, SOL_SOCKET, SO_RCVTIMEO, &timeout, sizeof(timeout));
    tokenObtained = fnTokenObtained;
    upCall = fnUpcall;
    running = 1;
    if (pthread_create(&linkThread, NULL, linkLoop, NULL) != 0)
    {
        running = 0;
        close(udpSocket);
        return -1;
    }
    return 0;
}

short WatbusLink_SendFrame(uint8_t destination, const uint8_t *aduFrame, uint16_t size, uint8_t expectingReply)
{
    if (size > sizeof(frame))
        return -1;
    memcpy(frame, aduFrame, size);
    frameSize = size;
    frameDestination = destination;
    frameExpectingReply = expectingReply;
    framePending = 1;
    return 0;
}

short WatbusLink_CanOpen(uint8_t portName)
{
    return portName == setting("SERIALLINK_PORT", 0) ? 1 : 0;
}

short WatbusLink_UnInit(void)
{
    if (!running)
        return 0;
    running = 0;
    if (!pthread_equal(pthread_self(), linkThread))
        pthread_join(linkThread, NULL);
    close(udpSocket);
    udpSocket = -1;
    return 0;
}
