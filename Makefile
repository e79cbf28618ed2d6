# make test: build and run the tests.  make run: the module stand-in on /dev/ttyUSB0, then wgtTool.
ROOT := $(CURDIR)
PTYLINE := $(ROOT)/stubs/ptyline.so
STANDIN := $(ROOT)/stubs/ScaleStandIn/bin/Debug/net48/ScaleStandIn.exe
LOAD ?= 0

.PHONY: test run

$(PTYLINE): stubs/ptyline.c
	gcc -shared -fPIC -o $@ $< -ldl

test: $(PTYLINE)
	LD_PRELOAD=$(PTYLINE) dotnet test tests/wgtTool.Tests.csproj

run: $(PTYLINE)
	dotnet build src/wgtTool.csproj
	dotnet build stubs/ScaleStandIn/ScaleStandIn.csproj
	socat pty,raw,echo=0,ignoreeof,link=/dev/ttyUSB0 EXEC:"mono $(STANDIN) $(LOAD)" & pid=$$!; \
	while [ ! -e /dev/ttyUSB0 ]; do sleep 0.1; done; \
	LD_PRELOAD=$(PTYLINE) mono src/bin/Debug/net48/wgtTool.exe; \
	kill $$pid
