// Stand-in for the J# class library; filled by the java.* and com.ms.* files beside this one.
namespace java.lang { }
