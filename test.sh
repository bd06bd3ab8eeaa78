#!/bin/bash
cd "$(dirname "$0")"
dotnet build src > /dev/null && dotnet build stubs/ACWebHandler.cs > /dev/null || exit 1
setsid dotnet run --no-build stubs/ACWebHandler.cs stubs/companies.txt 8123 &
server=$!
until (echo > /dev/tcp/localhost/8123) 2> /dev/null; do sleep 1; done
passed=0
failed=0
check()
{
    if [ "$2" == "$3" ]; then passed=$((passed + 1)); else failed=$((failed + 1)); echo "FAIL: $1"; fi
}
run()
{
    http_proxy=http://localhost:$1 mono src/bin/Debug/net48/AgentDynamicSetup.exe "$2"
}
check "companies of a login" "$(run 8123 alice)" "$(printf '101\tAlpha Foods\n102\tBeta Tools')"
check "server down is an error" "$(run 8124 alice 2> /dev/null || echo failed)" "failed"
kill -- -$server
echo "$passed passed, $failed failed"
[ $failed == 0 ]
